/*
 * Does the part that Unity would do for the game: builds its scene in code (blank placeholder art),
 * runs the frames of the engine stand-in, plays the ball's throw animation and physics (BallFlight),
 * and passes the player's input on as commands. The tests build and play the same scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scene
{
	public const string Commands = "commands: click NAME, swipe DX, key escape, wait SECONDS";

	private static Sprite blank;
	private static TouchControl[] touches;
	private static TouchSlider[] sliders;

	public static void Build(PlayerHandSide playerSide)
	{
		blank = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));

		Make("GameControl").AddComponent<GameControl>().playerSide = playerSide;

		var player = Make("Player", 1, 0);
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		var playerControl = player.AddComponent<PlayerControl>();
		playerControl.hitSound = AudioClip.Create("hit", 1, 1, 44100, false);
		playerControl.outSound = AudioClip.Create("out", 1, 1, 44100, false);
		Make("Side" + PlayerHandSide.LeftHand, -1, 0);
		Make("Side" + PlayerHandSide.RightHand, 1, 0);

		var ball = Make("Ball", 0, 10);
		ball.tag = GameData.BALL_TAG;
		ball.AddComponent<SpriteRenderer>();
		ball.AddComponent<Animator>();
		ball.AddComponent<Collider2D>();
		ball.AddComponent<BallFlight>().zone = Make("Zone", 0, -1).AddComponent<BallZoneTrigger>();

		var sticks = Make("Sticks", 0, -1);
		sticks.tag = GameData.STICK_TAG;
		var stickController = sticks.AddComponent<StickController>();
		stickController.stickDefaultState = sticks.AddComponent<SpriteRenderer>().sprite = blank;
		stickController.stickFallState = Sprite.Create(blank.texture, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));

		// Columns at x 3, -3 and 0, rows at y 4, 2 and 0, around the batsman
		foreach (var direction in GameData.BallTrhrowingDirections)
		{
			string name = direction.ToString();
			float x = name.StartsWith("Right") ? 3 : name.StartsWith("Left") ? -3 : 0;
			float y = name.EndsWith("Top") ? 4 : name.EndsWith("Center") ? 2 : 0;
			Renderer("Point" + name, x, y).gameObject.AddComponent<ThrowPoint>().throwPoint = direction;
		}

		touches = new[] { PlayerHandSide.LeftHand, PlayerHandSide.RightHand }.Select(side =>
		{
			var touch = Make("Touch" + side, side == PlayerHandSide.LeftHand ? -4 : 4, 0).AddComponent<TouchControl>();
			touch.hitSide = side;
			touch.touchClickRenderer = Renderer("Click" + side, 0, 0, touch.transform);
			touch.touchPointAnim = Renderer("Hint" + side, 0, 0, touch.transform);
			return touch;
		}).ToArray();

		var hudLeft = Renderer("HudLeft", -5, 5).gameObject.AddComponent<HudLeftControl>();
		Make("Thumb", -1, 0, hudLeft.transform);
		hudLeft.playerOppPoints = Text("Runs");
		hudLeft.currentRRPoints = Text("RunRate");
		hudLeft.projectedPoints = Text("ProjectedRuns");
		hudLeft.currentRR = Text("RunRateLabel");
		hudLeft.projected = Text("ProjectedLabel");

		var hudRight = Make("HudRight", 5, 5).AddComponent<HudRightControl>();
		hudRight.oversText = Text("Overs");
		for (int i = 0; i < hudRight.currentPoints.Length; i++)
			hudRight.currentPoints[i] = Text("Cell" + i);

		var scores = Make("ScoreRegistor").AddComponent<ScoreRegistor>();
		scores.outSprite = Renderer("ScoreOut");
		scores.twoSprite = Renderer("ScoreTwo");
		scores.freeSprite = Renderer("ScoreThree");
		scores.fourSprite = Renderer("ScoreFour");
		scores.sixSprite = Renderer("ScoreSix");

		var stats = Make("Stats").AddComponent<StatControl>();
		for (int row = 0; row < stats.statGameRuns.Length; row++)
		{
			stats.statGameRuns[row] = Make("Row" + row, 0, -row);
			for (int cell = 0; cell < 6; cell++)
				Renderer("Row" + row + "Cell" + cell, cell, 0, stats.statGameRuns[row].transform);
		}

		foreach (GameButtonState state in Enum.GetValues(typeof(GameButtonState)))
			Make(state.ToString()).AddComponent<GameButton>().state = state;

		sliders = new[]
		{
			Slider("MenuSlider", GameState.MainMenu, GameState.GameScene, GameState.StatScene),
			Slider("EndSlider", GameState.EndGame, GameState.MainMenu)
		};

		var startApp = Make("StartApp");
		startApp.AddComponent<StartAppBanner>();
		startApp.AddComponent<StartAppInterstitial>();
		startApp.AddComponent<StartAppBackPlugin>();

		// The scene's first frames: every Start runs and the main menu opens
		Engine.Run(0.2f);
	}

	/// <summary>
	/// Carries out one line of the player's input.
	/// </summary>
	public static void Do(string command)
	{
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : string.Empty;

		switch (words.Length > 0 ? words[0] : string.Empty)
		{
			case "click":
				var target = GameObject.Find(argument);
				if (target == null)
				{
					Console.WriteLine("Nothing named " + argument + " is on the screen");
					return;
				}
				target.SendMessage("OnMouseDown");
				target.SendMessage("OnMouseUp");
				break;

			case "swipe":
				Input.touches = new[] { new Touch { deltaPosition = new Vector2(float.Parse(argument, CultureInfo.InvariantCulture), 0) } };
				Engine.Frame();
				Input.touches = new Touch[0];
				break;

			case "key":
				Input.keyReleased = (KeyCode)Enum.Parse(typeof(KeyCode), argument, true);
				Engine.Frame();
				Input.keyReleased = KeyCode.None;
				break;

			case "wait":
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				break;

			default:
				Console.WriteLine(Commands);
				break;
		}
	}

	/// <summary>
	/// One line of what the screen shows.
	/// </summary>
	public static string Screen()
	{
		var ball = GameControl.control.ball;
		var hint = touches.FirstOrDefault(touch => touch.touchPointAnim.enabled && touch.touchPointAnim.color.a > 0);
		var hudLeft = HudLeftControl.control;
		var hudRight = HudRightControl.control;
		var scores = ScoreRegistor.control;
		var score = new[] { scores.outSprite, scores.twoSprite, scores.freeSprite, scores.fourSprite, scores.sixSprite }.FirstOrDefault(sprite => sprite.enabled);
		var stickRenderer = GameControl.control.stickControl.GetComponent<SpriteRenderer>();
		var slider = sliders.FirstOrDefault(s => s.workState == GameData.gameState);

		return GameData.gameState + (Time.timeScale == 0 ? " (paused)" : string.Empty)
			+ " | ball " + ball.ballDirection + " " + (ball.animator.stateName ?? "-")
			+ " | hint " + (hint != null ? hint.hitSide.ToString() : "-")
			+ " | power " + PlayerControl.control.data.hitPower.ToString("0", CultureInfo.InvariantCulture)
			+ " thumb " + hudLeft.transform.GetChild(0).localPosition.x.ToString("0.00", CultureInfo.InvariantCulture)
			+ " | runs " + hudLeft.playerOppPoints.text + " overs " + hudRight.oversText.text
			+ " [" + string.Join("|", hudRight.currentPoints.Select(cell => cell.text.PadLeft(1))) + "]"
			+ (hudLeft.projectedPoints.gameObject.activeSelf ? " projected " + hudLeft.projectedPoints.text : " rate " + hudLeft.currentRRPoints.text)
			+ " | score " + (score != null ? score.gameObject.name : "-")
			+ " | sticks " + (stickRenderer.sprite == GameControl.control.stickControl.stickFallState ? "fallen" : "up")
			+ " | slide " + (slider != null ? slider.currentSlidingObject.gameObject.name : "-");
	}

	private static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
	{
		var obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	private static SpriteRenderer Renderer(string name, float x = 0, float y = 0, Transform parent = null)
	{
		var renderer = Make(name, x, y, parent).AddComponent<SpriteRenderer>();
		renderer.sprite = blank;
		return renderer;
	}

	private static GUIText Text(string name)
	{
		return Make(name).AddComponent<GUIText>();
	}

	private static TouchSlider Slider(string name, GameState workState, params GameState[] slideStates)
	{
		var slider = Make(name).AddComponent<TouchSlider>();
		slider.workState = workState;
		slider.slidingObjects = slideStates.Select((state, i) =>
		{
			var slide = Make("Slide" + state, 2 * i, 0).AddComponent<SlidingObjectMono>();
			slide.mouseDownState = state;
			return slide;
		}).ToArray();
		return slider;
	}
}

/// <summary>
/// The ball's throw animation and physics: a direction animation carries the ball to its throw point,
/// and one second later, unless it was hit back, into the zone.
/// </summary>
public sealed class BallFlight : MonoBehaviour
{
	public BallZoneTrigger zone;

	private string seenState;
	private float flightLeft;

	void Update()
	{
		string state = GetComponent<Animator>().stateName;
		if (state != seenState)
		{
			seenState = state;
			flightLeft = 0;
			if (state == GameControl.control.ball.ballDirectionAnimation)
			{
				transform.position = GameControl.control.pointDirectionPos;
				flightLeft = 1;
			}
		}
		else if (flightLeft > 0 && (flightLeft -= Time.deltaTime) <= 0)
		{
			zone.gameObject.SendMessage("OnTriggerEnter2D", GetComponent<Collider2D>());
		}
	}
}
