/*
 * Fits a panel to the scroll content inside it, capped per axis by max_size, one frame after a
 * resize is asked for. Awake caches the child ScrollRect, its content and any layout groups;
 * ResizePannel waits for the end of the frame, and SetPannelSize then computes the size and
 * adjusts the vertical position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class PannelResizer : MonoBehaviour 
{
	RectTransform 						pannel;
	RectTransform						scroller;
	
	RectTransform						scroll_content;
	
	VerticalLayoutGroup					vert_layout;
	HorizontalLayoutGroup				hor_layout;
	
	ScrollRect							scroll_rect;
	
	public Vector2						max_size								= new Vector2(65, 315);
	
	
	void Awake()
	{
		scroll_rect 				= GetComponentInChildren<ScrollRect> ();

		// Without a child ScrollRect the references stay unset and only an error is logged.
		if(scroll_rect == null)
		{
			Debug.LogError("Component ScrollRect is absent in child");
		}else
		{
			pannel 						= GetComponent<RectTransform> ();
			scroller 					= scroll_rect.GetComponent<RectTransform> ();
			scroll_content 				= scroll_rect.content;
			vert_layout					= GetComponentInChildren<VerticalLayoutGroup>();
			hor_layout					= GetComponentInChildren<HorizontalLayoutGroup>();
		}

	}
	void Start () 
	{
		ResizePannel ();
	}
	public void ResizePannel()
	{
		StartCoroutine(WaitFrameAndResize());
	}
	void SetPannelSize ()
	{

		Vector2 		final_size 			= pannel.sizeDelta;
		
		Vector2 		scroll_padding 		= new Vector2
		(
			Mathf.Abs(scroller.offsetMax.x) + Mathf.Abs(scroller.offsetMin.x), 
			Mathf.Abs(scroller.offsetMax.y) + Mathf.Abs(scroller.offsetMin.y)
		);
		Vector2		content_padding 		= new Vector2
		(
			(hor_layout != null) ? hor_layout.padding.left + hor_layout.padding.right : 0, 
			(vert_layout != null) ? vert_layout.padding.top + vert_layout.padding.bottom : 0
		);

		// An axis counts only when the content is larger than its layout padding; its size is then
		// the content plus the scroller's insets.
		float		content_width				= (scroll_content.sizeDelta.x - content_padding.x) > 0 	? scroll_content.sizeDelta.x + scroll_padding.x 
																										: 0;
		float		content_height				= (scroll_content.sizeDelta.y - content_padding.y) > 0 	? scroll_content.sizeDelta.y + scroll_padding.y 
																										: 0;
			
		// A max of 0 keeps the current size; otherwise the smaller of max and content wins. With
		// max_size.y 315 and insets of 10 each, content 200 high gives 220, while content 400 high
		// gives 315.
		final_size.x							= max_size.x == 0 	? final_size.x	: max_size.x > content_width 	? content_width : max_size.x;
		final_size.y							= max_size.y == 0 	? final_size.y	: max_size.y > content_height 	? content_height : max_size.y;

		
		pannel.sizeDelta 						= final_size;

		// A panel offset vertically moves to its own height on the same side, so y -50 with height
		// 220 becomes -220; a panel at 0 stays put.
		if(pannel.localPosition.y != 0){
			Vector3 temp_pos 		= pannel.localPosition;
			temp_pos.y 				= Mathf.Sign(pannel.localPosition.y) * pannel.sizeDelta.y;
			pannel.localPosition 	= temp_pos;
		}

	}

	IEnumerator WaitFrameAndResize()
	{
		yield return new WaitForEndOfFrame();
		SetPannelSize();
	}
	
}
