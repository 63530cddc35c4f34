using System;
using System.Collections.Generic;
using System.IO;
using TimerSpace;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example joins it: its scene, GameControl, the frame loop and the player's
/// commands. Each test starts from a clear scene and a fixed seed.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		Engine.Clear();
		GameData.gameState = GameState.EndGame;
		Time.timeScale = 1;
		UnityEngine.Random.InitState(3);
	}

	static PlayerControl player { get { return PlayerControl.control; } }

	static GameSession session { get { return GameControl.control.session; } }

	static Ball ball { get { return GameControl.control.ball; } }

	static PlayerHandSide hinted { get { return player.data.GetHitSideByDirection(ball.ballDirection); } }

	static void Start(PlayerHandSide side = PlayerHandSide.RightHand, string entry = "StartPlay")
	{
		Scene.Build(side);
		Scene.Do("click " + entry);
	}

	static void RunUntil(Func<bool> done)
	{
		for (int frame = 0; frame < 2000 && !done(); frame++)
			Engine.Frame();
	}

	// Until the thrown ball is in its point area and the power has grown
	static void WaitForThrow()
	{
		RunUntil(() => player.currentGameState == GamePlayState.Throwing && player.inPowerRange);
	}

	static string Output(Action action)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Theory]
	[InlineData(PlayerHandSide.RightHand, "StartPlay", 1, false)]
	[InlineData(PlayerHandSide.LeftHand, "SlideGameScene", -1, true)]
	public void StartAGame(PlayerHandSide side, string entry, float scaleX, bool reloaded)
	{
		// After a scene reload, nothing of the destroyed scene answers state changes
		if (reloaded)
		{
			Scene.Build(side);
			Engine.Clear();
			GameData.gameState = GameState.EndGame;
		}
		Start(side, entry);
		Assert.Equal(GameState.GameScene, GameData.gameState);
		Assert.Equal(side, session.playerSide);
		Assert.Equal(GameObject.Find("Side" + side).transform.position.x, player.transform.position.x);
		Assert.Equal(scaleX, player.transform.localScale.x);
		Assert.NotNull(GameObject.Find("Row0"));

		Scene.Do("wait 1");
		Assert.Equal("IdleBallAnim", ball.animator.stateName);
		Assert.Equal(ball.ballDirection, Assert.Single(GameData.BallTrhrowingDirections, direction => GameObject.Find("Point" + direction).GetComponent<SpriteRenderer>().enabled));
		Assert.Contains("hint " + hinted, Scene.Screen());
		Assert.Equal(0, session.currentRR);

		Scene.Do("wait 1.5");
		Assert.EndsWith("CenterBallAnim", ball.animator.stateName);
		Assert.Equal(ball.ballDirectionAnimation, ball.animator.stateName);
		Assert.True(session.currentRR > 0);
	}

	[Fact]
	public void HitTheBallBack()
	{
		Start();
		Scene.Do("wait 2.5");
		Scene.Do("click Touch" + hinted);
		WaitForThrow();
		Scene.Do("click Touch" + (hinted == PlayerHandSide.LeftHand ? PlayerHandSide.RightHand : PlayerHandSide.LeftHand));
		Assert.Equal(GamePlayState.Throwing, player.currentGameState);

		float power = player.data.hitPower;
		string output = Output(() => Scene.Do("click Touch" + hinted));
		Assert.Equal(GamePlayState.HitBack, player.currentGameState);
		Assert.StartsWith("HitBall", ball.animator.stateName);
		Assert.StartsWith("HitBall", player.data.animator.stateName);
		Assert.Contains("Sound: hit", output);
		Assert.True(GameObject.Find("Click" + hinted).GetComponent<SpriteRenderer>().enabled);
		Assert.Equal((int)power / 4, session.projected);

		Scene.Do("wait 1");
		var score = session.playerLastScore;
		Assert.Contains(score, GameData.NumberScores);
		Assert.Equal(((int)score).ToString(), HudRightControl.control.currentPoints[0].text);
		Assert.Equal((int)score + "/0", HudLeftControl.control.playerOppPoints.text);
		Assert.Equal("0.1", HudRightControl.control.oversText.text);
		Assert.Equal(session.projected.ToString(), HudLeftControl.control.projectedPoints.text);
		Assert.Equal((int)score * 3, GameObject.Find("Row0Cell0").transform.localScale.y);
		Assert.Contains("score Score" + score, Scene.Screen());

		Scene.Do("wait 1");
		Assert.Equal(GamePlayState.Reloading, player.currentGameState);
		Assert.Contains("score -", Scene.Screen());
	}

	[Fact]
	public void BallReachesTheZone()
	{
		Start();
		int misses = 0;
		while (GameData.gameState == GameState.GameScene)
		{
			WaitForThrow();
			bool toSticks = ball.ballFinalAction == BallAction.HitStick;
			string output = Output(() => Scene.Do("wait 1"));
			Assert.Equal("IdleBallAnim", ball.animator.stateName);
			Assert.Equal(toSticks ? "W" : ".", HudRightControl.control.currentPoints[session.ballsThrowed - 1].text);
			Assert.Equal(toSticks ? 1 : 0, session.opponentPoints);
			Assert.Equal(toSticks ? -1 : 0, GameObject.Find("Row0Cell" + (session.ballsThrowed - 1)).transform.localScale.y);
			Assert.Equal(toSticks, Scene.Screen().Contains("sticks fallen"));
			Assert.Equal(toSticks, output.Contains("Sound: out"));

			Scene.Do("wait 0.75");
			Assert.Equal(toSticks ? GameState.EndGame : GameState.GameScene, GameData.gameState);
			if (!toSticks)
			{
				misses++;
				Assert.Equal(GamePlayState.Reloading, player.currentGameState);
			}
		}
		Assert.True(misses > 0);
	}

	[Fact]
	public void OverAndContinue()
	{
		Start();
		for (int i = 0; i < 6; i++)
		{
			WaitForThrow();
			Scene.Do("click Touch" + hinted);
			Scene.Do("wait 2");
		}
		Assert.Equal(GameState.EndGame, GameData.gameState);
		Assert.Contains(" rate ", Scene.Screen());

		Scene.Do("click ContinueGame");
		Assert.Equal(GameState.GameScene, GameData.gameState);
		Assert.Equal(1, session.overs);
		Assert.All(HudRightControl.control.currentPoints, cell => Assert.Equal(string.Empty, cell.text));
		Assert.NotNull(GameObject.Find("Row1"));

		// Hit balls back until one goes to the sticks
		while (GameData.gameState == GameState.GameScene)
		{
			WaitForThrow();
			if (ball.ballFinalAction != BallAction.HitStick)
				Scene.Do("click Touch" + hinted);
			Scene.Do("wait 2");
		}
		int thrown = session.ballsThrowed;
		Assert.Equal("W", HudRightControl.control.currentPoints[thrown - 1].text);

		Scene.Do("click ContinueGame");
		Assert.Equal(GameState.GameScene, GameData.gameState);
		Assert.Equal(thrown, session.ballsThrowed);
		Assert.Equal(1, session.overs);
		Assert.Equal("W", HudRightControl.control.currentPoints[thrown - 1].text);
		Assert.Null(GameObject.Find("Row2"));
		Assert.Contains("sticks up", Scene.Screen());
	}

	[Fact]
	public void PauseStopsTheClock()
	{
		Start();
		WaitForThrow();
		float power = player.data.hitPower;
		var point = GameObject.Find("Point" + ball.ballDirection).GetComponent<SpriteRenderer>();
		float alpha = point.color.a;

		Scene.Do("click Pause");
		Scene.Do("wait 3");
		Assert.Equal(power, player.data.hitPower);
		Assert.Equal(alpha, point.color.a);
		Assert.Equal(GamePlayState.Throwing, player.currentGameState);

		Scene.Do("click Pause");
		Scene.Do("wait 1.1");
		Assert.NotEqual(GamePlayState.Throwing, player.currentGameState);
	}

	[Fact]
	public void MenuSlider()
	{
		Scene.Build(PlayerHandSide.RightHand);
		var first = GameObject.Find("SlideGameScene").transform;
		Scene.Do("swipe 5");
		Scene.Do("wait 1");
		Assert.Equal(0, first.localPosition.x);

		Scene.Do("swipe -5");
		Scene.Do("click SlideStatScene");
		Assert.Equal(GameState.MainMenu, GameData.gameState);
		Scene.Do("wait 1");
		Scene.Do("swipe -5");
		Scene.Do("wait 1");
		Assert.Equal(-2, first.localPosition.x);
		Assert.Contains("slide SlideStatScene", Scene.Screen());
		Scene.Do("click SlideStatScene");
		Assert.Equal(GameState.StatScene, GameData.gameState);

		Scene.Do("click StartPlay");
		RunUntil(() => GameData.gameState == GameState.EndGame);
		Assert.NotNull(GameObject.Find("Row0"));
		Scene.Do("click SlideMainMenu");
		Assert.Equal(GameState.MainMenu, GameData.gameState);
		Assert.Null(GameObject.Find("Row0"));
	}

	[Fact]
	public void PowerBarFollowsHitPower()
	{
		Start();
		var thumb = HudLeftControl.control.transform.GetChild(0);
		float start = thumb.localPosition.x;
		WaitForThrow();
		Scene.Do("click Touch" + hinted);
		Engine.Frame();
		Assert.Equal(start - 2 * start * player.data.hitPower / 100, thumb.localPosition.x, 4);
		Assert.True(thumb.localPosition.x > start);

		Scene.Do("wait 2");
		Assert.Equal(start, thumb.localPosition.x);
	}

	[Fact]
	public void AdsAndBackKey()
	{
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		try
		{
			string output = Output(() => Scene.Build(PlayerHandSide.RightHand));
			Assert.Contains("addBanner AUTOMATIC BOTTOM", output);
			Assert.Contains("loadAd", output);
			Assert.DoesNotContain("showAd", Output(() => Scene.Do("wait 2.5")));
			Assert.Contains("showAd", Output(() => Scene.Do("wait 0.1")));

			Assert.False(quit);
			Scene.Do("key escape");
			Assert.True(quit);
		}
		finally
		{
			Application.quitting -= onQuit;
		}
	}

	[Fact]
	public void Timers()
	{
		int once = 0, times = 0, untilStopped = 0, disposed = 0;
		var single = ProcessTimer.StartNewTimer(0.5f, timer => once++);
		ProcessTimer.StartNewTimer(0.2f, 3, timer => times++);
		var endless = ProcessTimer.StartNewTimer(0.2f, true, timer => untilStopped++);
		var dispose = ProcessTimer.StartNewTimer(0.3f, timer => disposed++);
		dispose.Dispose();

		Engine.Run(0.44f);
		Assert.Equal(0, once);
		Assert.Equal(2, untilStopped);
		Engine.Run(0.1f);
		Assert.Equal(1, once);
		Assert.True(endless.stop());

		Engine.Run(2);
		Assert.Equal(1, once);
		Assert.Equal(3, times);
		Assert.Equal(2, untilStopped);
		Assert.Equal(0, disposed);

		// A finished, a disposed and a stopped timer start again
		Assert.True(single.start());
		Assert.True(dispose.start());
		Assert.True(endless.start());
		Engine.Run(0.55f);
		Assert.Equal(2, once);
		Assert.Equal(1, disposed);
		Assert.Equal(4, untilStopped);
	}

	[Theory]
	[InlineData(PlayerHandSide.RightHand, PlayerHandSide.LeftHand)]
	[InlineData(PlayerHandSide.LeftHand, PlayerHandSide.RightHand)]
	public void BallDirectionRules(PlayerHandSide side, PlayerHandSide other)
	{
		Start(side);
		var seen = new HashSet<BallThrowingDirection>();
		for (int i = 0; i < 100; i++)
		{
			ball.SelectRandomBallDirection();
			seen.Add(ball.ballDirection);
			bool centre = ball.ballDirection.ToString().StartsWith("Center");
			Assert.Equal(centre ? BallAction.HitStick : BallAction.Miss, ball.ballFinalAction);
			Assert.Equal(centre ? other : side, hinted);
			Assert.Equal((centre ? "Center" : side.ToString().Replace("Hand", "")) + "CenterBallAnim", ball.SelectDirectionAnimation());
		}
		Assert.Equal(6, seen.Count);
	}
}
