using UnityEngine;
using System.Collections;

public class c_move : MonoBehaviour {

    public Transform ms_latterPanel;
    public Transform ms_TaskPanel;

	public void f_PuzzleEndObjectMove( Transform _taskPanel,Transform _latterPanel,C_Puzzle	mc_puzzle)
	{
		StartCoroutine (_PanelMoveOff	(_taskPanel,_latterPanel,mc_puzzle));
	}
	

    /// <summary>
    /// Arguments are task panel, letter panel, puzzle; the casts fail if that order changes.
    /// </summary>
    IEnumerator _PanelMoveOff(params object[] arg)
	{	
		Transform mtrns1 = (Transform)arg [0];
		Transform mtrns2 = (Transform)arg [1];
		C_Puzzle	mc_puzzle = (C_Puzzle)arg [2];

		// Runs until the task panel passes 1.7 while heading for 1.8; the letter panel's position
		// does not affect the exit.
		while(mtrns1.position.y < 1.7f)
		{
			mtrns1.position  = Vector3.MoveTowards (mtrns1.position,new Vector3 (mtrns1.position.x, 1.8f,mtrns1.position.z),Time.deltaTime*1.5f);
			mtrns2.position  = Vector3.MoveTowards (mtrns2.position,new Vector3 (mtrns2.position.x, -1.6f,mtrns2.position.z),Time.deltaTime*1.1f);
		
			yield return null;
		}

		// The next level starts only after the panels have left the screen.
		mc_puzzle.f_Erase();
		mc_puzzle.f_initLevel();//начать новый игровой уровень
	}

	public void f_MoveInStartPos( Transform _taskPanel,Transform _latterPanel)
	{
		StartCoroutine (_PanelMoveStart	(_taskPanel,_latterPanel));
	}

	IEnumerator _PanelMoveStart(params object[] arg)
	{	
		Transform mtrns1 = (Transform)arg [0];
		Transform mtrns2 = (Transform)arg [1];
		
		// Ends when the letter panel reaches its stored start height; the task panel may still be
		// moving.
		while(mtrns2.position.y < ms_latterPanel.position.y)
		{
			mtrns1.position  = Vector3.MoveTowards (mtrns1.position,ms_TaskPanel.position,Time.deltaTime*1.5f);
			mtrns2.position  = Vector3.MoveTowards (mtrns2.position,ms_latterPanel.position,Time.deltaTime*1.1f);
			
			yield return null;
		}
	}
}
