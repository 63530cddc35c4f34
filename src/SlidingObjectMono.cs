/*
 * On mouse release over this object, sends its configured state to GameControl, but only if the
 * linked slider reports being at position.
 */
using UnityEngine;

public class SlidingObjectMono : MonoBehaviour 
{
	public GameState mouseDownState;

	public float startPos, lastPos;

	public TouchSlider mySlider;

	void OnMouseUp()
	{
		if (mySlider && mySlider.currentSlideAtPos)
		{
			GameControl.control.ResiveSliderTouch(mouseDownState);
		}
	}
}
