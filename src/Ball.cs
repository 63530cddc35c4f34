/*
 * Wraps the ball's GameObject and decides each throw. It picks a random direction that avoids the
 * side opposite the player's hand, maps that direction to an animation name, and works out whether
 * the throw hits the player, misses, or hits the stick. SelectRandomBallDirection must run before
 * the members that depend on direction, because ballDirection holds the last pick and they read
 * it. Animations play only while GameData reports the game scene. Reset returns the ball to the
 * position captured at construction.
 */
using UnityEngine;
using System.Collections.Generic;
using TimerSpace;

public sealed class Ball : ObjectData
{
	public bool drawLine;
	/// <summary>
	/// Position read once in the constructor; Reset moves the ball back here.
	/// </summary>
	readonly Vector2 startPos;

	public Ball (GameObject ballObject) : base (ballObject)
	{
		startPos = gameObject.transform.position;
	}

	public BallThrowingDirection ballDirection { get; private set; }

	public string ballDirectionAnimation { get; private set; }

	public void SelectRandomBallDirection()
	{
		// A left-handed player never gets the three Right directions and a right-handed one never
		// gets the three Left directions; Center directions are allowed for both.
		if (GameControl.control.session.playerSide == PlayerHandSide.LeftHand)
		{
			List<BallThrowingDirection> listDir = new List<BallThrowingDirection>();
			foreach (var dir in GameData.BallTrhrowingDirections)
			{
				if (dir != BallThrowingDirection.RightBottum &&
				    dir != BallThrowingDirection.RightCenter &&
				    dir != BallThrowingDirection.RightTop)
				{
					listDir.Add(dir);
				}
			}

			// Random.Range with ints excludes the upper bound, so every index of listDir can be
			// picked.
			int randDir = Random.Range(0, listDir.Count);
			ballDirection = listDir[randDir];
		}
		else
		{
			List<BallThrowingDirection> listDir = new List<BallThrowingDirection>();
			foreach (var dir in GameData.BallTrhrowingDirections)
			{
				if (dir != BallThrowingDirection.LeftBottum &&
				    dir != BallThrowingDirection.LeftCenter &&
				    dir != BallThrowingDirection.LeftTop)
				{
					listDir.Add(dir);
				}
			}

			int randDir = Random.Range(0, listDir.Count);
			ballDirection = listDir[randDir];
		}
	}

	public string SelectDirectionAnimation()
	{
		return SelectDirectionAnimation(ballDirection);
	}

	/// <summary>
	/// Collapses the three heights of a side to that side's Center name and appends the suffix,
	/// e.g. LeftTop gives "LeftCenter" + "BallAnim" = "LeftCenterBallAnim". The result is also kept
	/// in ballDirectionAnimation.
	/// </summary>
	public string SelectDirectionAnimation(BallThrowingDirection direction)
	{
		if (direction == BallThrowingDirection.CenterBottum ||
		    direction == BallThrowingDirection.CenterCenter ||
		    direction == BallThrowingDirection.CenterTop)
		{
			ballDirectionAnimation = BallThrowingDirection.CenterCenter.ToString();
		}
		else if (direction == BallThrowingDirection.LeftBottum ||
		         direction == BallThrowingDirection.LeftCenter ||
		         direction == BallThrowingDirection.LeftTop)
		{
			ballDirectionAnimation = BallThrowingDirection.LeftCenter.ToString();
		}
		else if (direction == BallThrowingDirection.RightBottum ||
		         direction == BallThrowingDirection.RightCenter ||
		         direction == BallThrowingDirection.RightTop)
		{
			ballDirectionAnimation = BallThrowingDirection.RightCenter.ToString();
		}

		ballDirectionAnimation += GameData.BALL_ANIMATION_PREFIX;
		return ballDirectionAnimation;
	}
	
	/// <summary>
	/// A throw toward the player's own hand side is a Miss, a throw to the other side hits the
	/// player, and any Center throw hits the stick; e.g. LeftCenter with a RightHand player gives
	/// HitPlayer.
	/// </summary>
	public BallAction ballFinalAction
	{
		get
		{
			if (ballDirection == BallThrowingDirection.LeftBottum ||
			    ballDirection == BallThrowingDirection.LeftCenter ||
			    ballDirection == BallThrowingDirection.LeftTop)
			{
				if (GameControl.control.session.playerSide == PlayerHandSide.RightHand)
				{
					return BallAction.HitPlayer;
				}
				else
				{
					return BallAction.Miss;
				}
			}
			else if (ballDirection == BallThrowingDirection.RightBottum ||
			         ballDirection == BallThrowingDirection.RightCenter ||
			         ballDirection == BallThrowingDirection.RightTop)
			{
				if (GameControl.control.session.playerSide == PlayerHandSide.RightHand)
				{
					return BallAction.Miss;
				}
				else
				{
					return BallAction.HitPlayer;
				}
			}
			else
			{
				return BallAction.HitStick;
			}
		}
	}

	public void Reset()
	{
		// Turns the renderer and animator back on, since either may have been switched off, before
		// the idle clip is requested.
		renderer.enabled = animator.enabled = true;
		renderer.color = Color.white;
	    // The clip name is "Idle" + "BallAnim"; it plays only while the game scene state is active
	    // (see PlayAnimation).
	    PlayAnimation(GameData.BALL_ILDE_ANIMATION + GameData.BALL_ANIMATION_PREFIX);
		transform.position = startPos;
	}
	
	public void PlayAnimation(string animName)
	{
		// Outside GameState.GameScene the request is dropped, not queued.
		if (GameData.GameProcess.isPlaying)
		{
			animator.Play(animName);
		}
	}

	public string GetPlayerHitAnimation(PlayerHandSide side)
	{
		string anim = string.Empty;
		
		// When the ball comes to the player's own side the matching hit clip is fixed; otherwise
		// one of the two hit clips is chosen with equal odds.
		if (side == PlayerHandSide.LeftHand)
		{
			if (ballDirection == BallThrowingDirection.LeftBottum ||
			    ballDirection == BallThrowingDirection.LeftCenter ||
			    ballDirection == BallThrowingDirection.LeftTop)
			{
				anim = PlayerAnimationState.HitBallLeft.ToString();
			}
			else
			{
				List<PlayerAnimationState> listAnim = new List<PlayerAnimationState>();
				listAnim.Add(PlayerAnimationState.HitBallRight);
				listAnim.Add(PlayerAnimationState.HitBallLeft);
				int nextAnim = Random.Range(0, listAnim.Count);
				anim = listAnim[nextAnim].ToString();
			}
		}
		else
		{
			if (ballDirection == BallThrowingDirection.RightBottum ||
			    ballDirection == BallThrowingDirection.RightCenter ||
			    ballDirection == BallThrowingDirection.RightTop)
			{
				anim = PlayerAnimationState.HitBallRight.ToString();
			}
			else
			{
				List<PlayerAnimationState> listAnim = new List<PlayerAnimationState>();
				listAnim.Add(PlayerAnimationState.HitBallRight);
				listAnim.Add(PlayerAnimationState.HitBallLeft);
				int nextAnim = Random.Range(0, listAnim.Count);
				anim = listAnim[nextAnim].ToString();
			}
		}

		return anim;
	}

	/// <summary>
	/// Toggles only the sprite renderer; the GameObject and its animator are left as they are.
	/// </summary>
	public bool visible
	{
		get { return renderer.enabled; }
		set { renderer.enabled = value; }
	}

	/// <summary>
	/// Unlike visible, this deactivates the whole GameObject.
	/// </summary>
	public bool active
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}
}
