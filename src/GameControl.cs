/*
 * The game's start and hub. Start finds the ball and the sticks and opens the main menu; buttons and
 * slides start, continue and pause a game through it; PlayerControl prepares each ball and records
 * each score through it, and it shows them on the HUDs, the stat rows and the score sprites. Throw
 * points and touch sides register here from their own Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class GameControl : MonoBehaviour
{
	/// <summary>
	/// The side that a new GameSession plays.
	/// </summary>
	public PlayerHandSide playerSide = PlayerHandSide.RightHand;

	private Dictionary<BallThrowingDirection, ThrowPoint> throwPoints = new Dictionary<BallThrowingDirection, ThrowPoint>();
	private Dictionary<PlayerHandSide, TouchControl> touchHitSides = new Dictionary<PlayerHandSide, TouchControl>();

	#region Singletone

	public static GameControl control = null;

	void Awake()
	{
		control = this;

		GameData.OnGameStateEvent += OnGameStateEvent;
	}

	void OnDestroy()
	{
		GameData.OnGameStateEvent -= OnGameStateEvent;
	}

	#endregion

	public GameSession session { get; private set; }

	public Ball ball { get; private set; }

	public StickController stickControl { get; private set; }

	IEnumerator Start()
	{
		ball = new Ball(GameObject.FindWithTag(GameData.BALL_TAG));
		stickControl = GameObject.FindWithTag(GameData.STICK_TAG).GetComponent<StickController>();

		// Others subscribe to state changes in their own Start, so the menu opens one step later
		yield return new WaitForFixedUpdate();
		GameData.gameState = GameState.MainMenu;
	}

	void Update()
	{
		if (GameData.GameProcess.isPlaying)
		{
			HudLeftControl.control.SetThumbMovePercent(PlayerControl.control.data.hitPower);
		}
	}

	/// <summary>
	/// Position of the throw point of the ball's direction
	/// </summary>
	public Vector2 pointDirectionPos
	{
		get { return throwPoints[ball.ballDirection].transform.position; }
	}

	public void SelectThrowPoint(BallThrowingDirection direction, ThrowPoint point)
	{
		throwPoints[direction] = point;
	}

	public void SelectTouchHitSide(PlayerHandSide side, TouchControl touch)
	{
		touchHitSides[side] = touch;
	}

	public void AnimateThrowPoint(BallThrowingDirection direction)
	{
		throwPoints[direction].Animate();
	}

	public void AnimateTouchHitSide(PlayerHandSide side)
	{
		touchHitSides[side].AnimateBounce();
	}

	public void AnimateTouchClick(PlayerHandSide side)
	{
		touchHitSides[side].AnimateClick();
	}

	public void CompleteBall()
	{
		ball.Reset();
		ball.SelectRandomBallDirection();
		ball.SelectDirectionAnimation();
		HudLeftControl.control.ResetThumbPos();
	}

	public void SetSessionScore(SessionScore score)
	{
		session.SetSessionScore(score);
		int cellID = session.ballsThrowed - 1;

		HudRightControl.control.ChangePlayerScore(score, cellID);
		HudRightControl.control.SetOversPoints(session.overs, session.ballsThrowed);

		HudLeftControl.control.SetPlayerOppPoints(session.playerPoints, session.opponentPoints);
		HudLeftControl.control.SetCurrentRRPoints(session.currentRR);
		HudLeftControl.control.SetProjectedPoints(session.projected);

		StatControl.control.ChangeCurrentGameCell(score, cellID);
		ScoreRegistor.control.AnimateScore(score);
	}

	public void ResiveGameButtonState(GameButtonState state)
	{
		if (state == GameButtonState.StartPlay && !GameData.GameProcess.isPlaying)
		{
			session = new GameSession(playerSide);
			PlayOver();
		}
		else if (state == GameButtonState.ContinueGame && GameData.GameProcess.isGameOver && session != null)
		{
			// After a wicket the same over goes on, after six balls the next one starts
			session.Continue();
			PlayOver();
		}
		else if (state == GameButtonState.Pause && GameData.GameProcess.isPlaying)
		{
			Time.timeScale = Time.timeScale > 0 ? 0 : 1;
		}
	}

	public void ResiveSliderTouch(GameState state)
	{
		if (state == GameState.GameScene)
		{
			ResiveGameButtonState(GameButtonState.StartPlay);
		}
		else
		{
			GameData.gameState = state;
		}
	}

	private void PlayOver()
	{
		stickControl.ChangeStickState(true);

		if (session.ballsLeft >= 6)
		{
			HudRightControl.control.ResetPoints();
		}

		GameData.gameState = GameState.GameScene;
	}

	void OnGameStateEvent(GameState state)
	{
		HudLeftControl.control.showProjectedPoints = state == GameState.GameScene;
	}
}
