/*
 * Slides the task and letter panels off and back with coroutines. f_PuzzleEndObjectMove raises the
 * task panel toward y 1.8 and lowers the letter panel toward y -1.6, then calls f_Erase and
 * f_initLevel on the C_Puzzle; f_MoveInStartPos brings both back to the ms_ positions.
 */
using UnityEngine;
using System.Collections;

public class c_move : MonoBehaviour {

    public Transform ms_latterPanel;
    public Transform ms_TaskPanel;

	public void f_PuzzleEndObjectMove( Transform _taskPanel,Transform _latterPanel,C_Puzzle	mc_puzzle)
	{
		StartCoroutine (_PanelMoveOff	(_taskPanel,_latterPanel,mc_puzzle));
	}
	

    IEnumerator _PanelMoveOff(params object[] arg)
	{	
		Transform _taskPanel = (Transform)arg [0];
		Transform _latterPanel = (Transform)arg [1];
		C_Puzzle	mc_puzzle = (C_Puzzle)arg [2];

		// The loop stops at y 1.7, short of the 1.8 target, so the puzzle resets before the panel
		// finishes rising.
		while(_taskPanel.position.y < 1.7f)
		{
			_taskPanel.position  = Vector3.MoveTowards (_taskPanel.position,new Vector3 (_taskPanel.position.x, 1.8f,_taskPanel.position.z),Time.deltaTime*1.5f);
			_latterPanel.position  = Vector3.MoveTowards (_latterPanel.position,new Vector3 (_latterPanel.position.x, -1.6f,_latterPanel.position.z),Time.deltaTime*1.1f);
		
			yield return null;
		}

		mc_puzzle.f_Erase();
		mc_puzzle.f_initLevel();//начать новый игровой уровень
	}

	public void f_MoveInStartPos( Transform _taskPanel,Transform _latterPanel)
	{
		StartCoroutine (_PanelMoveStart	(_taskPanel,_latterPanel));
	}

	IEnumerator _PanelMoveStart(params object[] arg)
	{	
		Transform _taskPanel = (Transform)arg [0];
		Transform _latterPanel = (Transform)arg [1];
		
		// Only the letter panel's height ends the loop, so the task panel stops wherever it is at
		// that moment.
		while(_latterPanel.position.y < ms_latterPanel.position.y)
		{
			_taskPanel.position  = Vector3.MoveTowards (_taskPanel.position,ms_TaskPanel.position,Time.deltaTime*1.5f);
			_latterPanel.position  = Vector3.MoveTowards (_latterPanel.position,ms_latterPanel.position,Time.deltaTime*1.1f);
			
			yield return null;
		}
	}
}
