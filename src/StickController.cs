/*
 * Swaps the stick's sprite between its default and fallen images; if the requested sprite is
 * unassigned, the current image stays.
 */
using UnityEngine;

public class StickController : MonoBehaviour 
{
	public Sprite stickDefaultState, stickFallState;

	private SpriteRenderer renderer;
	
	// Use this for initialization
	void Start () 
	{
		// ChangeStickState uses this cached renderer, so it depends on Start having run.
		renderer = GetComponent<SpriteRenderer>();
	}

	public void ChangeStickState(bool setToDefault)
	{
		if (setToDefault)
		{
			if (stickDefaultState)
			{
				renderer.sprite = stickDefaultState;
			}
		}
		else
		{
			if (stickFallState)
			{
				renderer.sprite = stickFallState;
			}
		}
	}
}
