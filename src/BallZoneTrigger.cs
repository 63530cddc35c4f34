/*
 * Forwards each 2D trigger entry by a collider tagged as the ball to PlayerControl.
 */
using UnityEngine;

public class BallZoneTrigger : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == GameData.BALL_TAG)
		{
			PlayerControl.control.BallTriggeredZone();
		}
	}
}
