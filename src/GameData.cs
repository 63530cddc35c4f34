/*
 * Holds shared constants, cached arrays of enum values, and the global game state. Its setter
 * raises OnGameStateEvent only when the value actually changes. GameProcess offers read-only
 * checks of that state for other code.
 */
using UnityEngine;
using System;

public static class GameData
{
	public const string STICK_TAG = "Sticks";
	public const string BALL_TAG = "Ball";
	public const string BALL_ILDE_ANIMATION = "Idle";
	public const string BALL_ANIMATION_PREFIX = "BallAnim";
	public const string BALL_HIT_ANIMATION_PRE_PREFIX = "HitBall";
	public const string PLAYER_ANIMATION_PREFIX = "PlayerAnim";

	/// <summary>
	/// Every BallThrowingDirection value, read once at type initialization; Ball filters it per
	/// hand side.
	/// </summary>
	public static readonly BallThrowingDirection[] BallTrhrowingDirections = Enum.GetValues (typeof (BallThrowingDirection)) as BallThrowingDirection[];

	public static readonly SessionScore[] NumberScores = { SessionScore.Two, SessionScore.Three, SessionScore.Four, SessionScore.Six };

	public static readonly GameState[] GameStates = Enum.GetValues (typeof (GameState)) as GameState[];

	/// <summary>
	/// Starts at EndGame, so assigning EndGame first raises no event.
	/// </summary>
	private static GameState gameCurrentState = GameState.EndGame;
	
	// Changed game state event
	public static event Action<GameState> OnGameStateEvent;

	#region Data

	public static GameState gameState
	{
		get { return gameCurrentState; }
		set
		{
			// Assignments of the same value are ignored, so listeners see only real transitions.
			if (gameCurrentState != value)
			{
				gameCurrentState = value;
				if (OnGameStateEvent != null)
				{
					OnGameStateEvent(gameCurrentState);
				}
			}
		}
	}

	#endregion

	public static class GameProcess
	{
		public static bool isMainMenu
		{
			get { return gameState == GameState.MainMenu; }
		}

		public static bool isPlaying
		{
			get { return gameState == GameState.GameScene; }
		}

		public static bool isGameOver
		{
			get { return gameState == GameState.EndGame; }
		}
	}
}

#region Enums

public enum PlayerHandSide
{
	LeftHand,
	RightHand
}

#endregion
