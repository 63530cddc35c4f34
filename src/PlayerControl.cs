/*
 * Runs each ball as a timed cycle: Reloading prepares the ball and hints, Throwing plays the
 * throw, then a correct tap leads to HitBack or a zone trigger leads to HitTrigger. Both return to
 * Reloading or end the game. Each handler schedules the next change on a ProcessTimer, and
 * ChangeGamePlayState ignores calls once play stops, so pending timers die out after the game
 * ends. During a throw, hit power fills while the ball is near the target point, and a tap counts
 * only while power lies strictly between 0 and 100. PlayerData holds the power, the current
 * animation and the player's side.
 */
using UnityEngine;
using TimerSpace;

/// <summary>
/// Each name is passed to the Animator through ToString, so it must match a state name there. The
/// HitBallLeft name is also compared with the ball's hit animation name.
/// </summary>
public enum PlayerAnimationState
{
    IdlePlayerAnim,
    HitBallRight,
    HitBallLeft,
    HitBallPlayer
}

public enum GamePlayState
{
    Reloading,
    Throwing,
    HitBack,
    HitTrigger
}

public sealed class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that other scripts can reach this instance from their Start methods. A later
    /// instance would replace it.
    /// </summary>
    public static PlayerControl control
    {
        get;
        private set;
    }

    public PlayerData data
    {
        get;
        private set;
    }

    public GamePlayState currentGameState
    {
        get;
        private set;
    }

    public AudioClip hitSound = null;
    public AudioClip outSound = null;

    private TimerSpace.ProcessTimer changeStateTimer = null;

    /// <summary>
    /// X positions of the scene objects named SideLeftHand and SideRightHand, built from the enum
    /// names. Either one stays 0 when its object is missing.
    /// </summary>
    private float leftPosition = 0;
    private float rightPosition = 0;
    
    private Rect ballPointRect = new Rect(0, 0, 0, 0);

    private void Awake()
    {
        control = this;
    }

    private void Start()
    {
        GameData.OnGameStateEvent += OnGameStateEvent;
        data = new PlayerData(gameObject);

        var obj = GameObject.Find("Side" + PlayerHandSide.LeftHand);
        if (obj != null)
            leftPosition = obj.transform.position.x;

        obj = GameObject.Find("Side" + PlayerHandSide.RightHand);
        if (obj != null)
            rightPosition = obj.transform.position.x;
    }

    private void OnDestroy()
    {
        GameData.OnGameStateEvent -= OnGameStateEvent;
    }

    private void Update()
    {
        if (GameData.GameProcess.isPlaying)
            UpdateCharacter();
    }

    /// <summary>
    /// Random.Range with two int arguments returns 150 to 299, so power grows by that much per
    /// second while the ball is in the point area. From 0 it reaches the 100 cap in about 0.33 to
    /// 0.67 s, and that span is the tap window.
    /// </summary>
    private void UpdateCharacter()
    {
        if (currentGameState == GamePlayState.Throwing)
            if (ballAtPointArea)
            {
                float hitPowerChange = UnityEngine.Random.Range(150, 300);
                data.hitPower += hitPowerChange * Time.deltaTime;
            }
    }

    /// <summary>
    /// Is ball on hit side point area
    /// </summary>
    public bool ballAtPointArea
    {
        get
        {
            Vector2 ballPos = GameControl.control.ball.transform.position;
            Vector2 pointPos = GameControl.control.pointDirectionPos;

            // A 3 by 3 square centered on the target point: for a point at (2, 1) it spans x 0.5
            // to 3.5 and y -0.5 to 2.5. The Rect field is rewritten on every read.
            ballPointRect.x = pointPos.x - 1.5f;
            ballPointRect.y = pointPos.y - 1.5f;
            ballPointRect.width = 3f;
            ballPointRect.height = 3f;

            return ballPointRect.Contains(ballPos);                   
        }
    }
    /// <summary>
    /// Is hit power in correct range
    /// </summary>
    public bool inPowerRange
    {
        get
        {
            // Both ends are excluded, so the 0 set at reload and the clamped maximum of 100 both
            // fail.
            return data.hitPower > 0 && data.hitPower < 100f;
        }
    }

    public void HitTouchSide(PlayerHandSide side)
    {
        // A tap counts only during Throwing, with the ball in the point area, power in range and
        // the tapped side equal to the side derived from the ball's direction. Switching to
        // HitBack first makes any further taps for this ball return early.
        if (GameData.GameProcess.isPlaying == false || currentGameState != GamePlayState.Throwing)
            return;

        if (ballAtPointArea == false || inPowerRange == false)
            return;

        PlayerHandSide handSide = data.GetHitSideByDirection(GameControl.control.ball.ballDirection);

        if (handSide != side)
            return;

        ChangeGamePlayState(GamePlayState.HitBack);
        PlayerHitBall(handSide, GameControl.control.ball.ballDirection);

        GameControl.control.AnimateTouchClick(side);
    }

    private void PlayerHitBall(PlayerHandSide side, BallThrowingDirection ballDirection)
    {
        string animation = GameControl.control.ball.GetPlayerHitAnimation(side);
        GameControl.control.ball.PlayAnimation(animation);

        // Any animation name other than HitBallLeft is treated as a right-hand hit.
        if (animation == PlayerAnimationState.HitBallLeft.ToString())
            ChangePlayerState(PlayerAnimationState.HitBallLeft);
        else
            ChangePlayerState(PlayerAnimationState.HitBallRight);
    }

    public void ChangeGamePlayState(GamePlayState state)
    {
        if (GameData.GameProcess.isPlaying == false)
            return;

        currentGameState = state;

        switch (currentGameState)
        {
            case GamePlayState.Reloading: ReloadingState(); break;
            case GamePlayState.Throwing: ThrowingState(); break;
            case GamePlayState.HitBack: HitBackState(); break;
            case GamePlayState.HitTrigger: HitTriggerState(); break;
        }
    }

    public void BallTriggeredZone()
    {
        if (GameData.GameProcess.isPlaying == false)
            return;

        ChangeGamePlayState(GamePlayState.HitTrigger);
    }

    private void ReloadingState()
    {
        // With no balls left the game ends here instead of preparing another ball. The power reset
        // makes the next throw start below the tap window.
        if (GameControl.control.session.ballsLeft <= 0)
        {
            GameData.gameState = GameState.EndGame;
            return;
        }

        data.hitPower = 0;

        GameControl.control.CompleteBall();
        GameControl.control.AnimateThrowPoint(GameControl.control.ball.ballDirection);
        GameControl.control.AnimateTouchHitSide(data.GetHitSideByDirection(GameControl.control.ball.ballDirection));

        TimerSpace.ProcessTimer.StartNewTimer(1.5f, (obj) =>
        {
            ChangeGamePlayState(GamePlayState.Throwing);
        });
    }

    private void ThrowingState()
    {
        GameControl.control.ball.PlayAnimation(GameControl.control.ball.ballDirectionAnimation);

        // The float overload of Random.Range includes both ends, so each throw adds 1.4 to 5.5 to
        // currentRR.
        GameControl.control.session.currentRR += UnityEngine.Random.Range(1.4f, 5.5f);
    }

    private void HitBackState()
    {
        // The cast applies before the division, so power 87.6 becomes 87 and integer division adds
        // 21.
        GameControl.control.session.projected += (int)data.hitPower / 4;
        GameControl.control.ball.renderer.color = Color.white;

        if(hitSound)
            audio.PlayOneShot(hitSound);

        // A random entry of GameData.NumberScores is recorded after 1 s, and the next ball is
        // prepared after 2 s.
        TimerSpace.ProcessTimer.StartNewTimer(1, (obj) =>
        {
            int numberID = Random.Range(0, GameData.NumberScores.Length);
            SessionScore score = GameData.NumberScores[numberID];
            GameControl.control.SetSessionScore(score);
        });

        TimerSpace.ProcessTimer.StartNewTimer(2, (obj) =>
        {
            ChangeGamePlayState(GamePlayState.Reloading);
        });
    }

    private void HitTriggerState()
    {
        GameControl.control.ball.Reset();

        // HitPlayer and None only log, and neither sets a score.
        switch (GameControl.control.ball.ballFinalAction)
        {
            case BallAction.HitPlayer: Debug.LogError("Ball hit player"); break;

            case BallAction.HitStick: BallHitStick(); break;

            case BallAction.Miss: BallIsOut(); break;

            default: Debug.Log("Ball action is ''None"); break;
        }

        // An Out in session.playerLastScore ends the game after 0.75 s, and any other value
        // prepares the next ball after the same delay.
        if (GameControl.control.session.playerLastScore != SessionScore.Out)
        {
            TimerSpace.ProcessTimer.StartNewTimer(0.75f, (obj) =>
            {
                ChangeGamePlayState(GamePlayState.Reloading);
            });
        }
        else
        {
            TimerSpace.ProcessTimer.StartNewTimer(0.75f, (obj) =>
            {
                GameData.gameState = GameState.EndGame;
            });
        }
    }

    private void BallHitStick()
    {
        if (outSound)
            audio.PlayOneShot(outSound);
        GameControl.control.SetSessionScore(SessionScore.Out);
        GameControl.control.stickControl.ChangeStickState(false);
    }

    private void BallIsOut()
    {
        GameControl.control.SetSessionScore(SessionScore.Miss);
    }

    public void ChangePlayerState(PlayerAnimationState state)
    {
        // A non-idle animation is accepted only from idle and schedules a return to idle after 0.5
        // s, while idle is always accepted. For example, HitBallRight arriving during HitBallLeft
        // is dropped.
        if (state != PlayerAnimationState.IdlePlayerAnim && data.animationState != PlayerAnimationState.IdlePlayerAnim)
            return;

        if (state != PlayerAnimationState.IdlePlayerAnim)
        {
            changeStateTimer = TimerSpace.ProcessTimer.StartNewTimer(0.5f, (obj) =>
            {
                ChangePlayerState(PlayerAnimationState.IdlePlayerAnim);
            });
        }

        data.ChangePlayerState(state);
    }

    private void SelectPosition()
    {
        if(GameControl.control.session.playerSide == PlayerHandSide.LeftHand)
            data.SelectPlayerSide(PlayerHandSide.LeftHand, leftPosition);
        else
            data.SelectPlayerSide(PlayerHandSide.RightHand, rightPosition);
    }

    private void OnGameStateEvent(GameState state)
    {
        // Every game state change resets the animation to idle. Entering GameScene places the
        // player and starts the first ball after 1 s.
        data.ChangePlayerState(PlayerAnimationState.IdlePlayerAnim);

        if (state == GameState.GameScene)
        {
            SelectPosition();
            TimerSpace.ProcessTimer.StartNewTimer(1, (obj) =>
            {
                ChangeGamePlayState(GamePlayState.Reloading);
            });
        }
    }
}

public sealed class PlayerData : ObjectData
{
    public PlayerData(GameObject playerObject): base(playerObject) { }

    public PlayerAnimationState animationState
    {
        get;
        private set;
    }

    private float playerHitPowerPercent = 0;
    public float hitPower
    {
        get { return playerHitPowerPercent; }
        // Clamped to 0..100, so adding past the top holds at 100; for example, 97 + 5 gives 100.
        set { playerHitPowerPercent = Mathf.Clamp(value, 0f, 100f); }
    }

    public void ChangePlayerState(PlayerAnimationState state)
    {
        // Outside play nothing changes, not even animationState.
        if (GameData.GameProcess.isPlaying == false)
            return;

        string animationName = state.ToString();
        animationState = state;

        animator.Play(animationName);
    }

    public void SelectPlayerSide(PlayerHandSide side, float posX)
    {
        if (side == PlayerHandSide.LeftHand)
        {
            // A negative x scale mirrors the player for the left side, and only the x of the
            // position is replaced.
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        Vector2 pos = gameObject.transform.position;
        pos.x = posX;
        gameObject.transform.position = pos;
    }

    /// <summary>
    /// Center directions go to the hand opposite the player's side, and all others go to the
    /// player's own side. A Left player gets RightHand for CenterTop and LeftHand for RightTop or
    /// LeftBottum.
    /// </summary>
    public PlayerHandSide GetHitSideByDirection(BallThrowingDirection direction)
    {
        if (GameControl.control.session.playerSide == PlayerHandSide.LeftHand)
        {
            if (direction == BallThrowingDirection.CenterBottum ||
               direction == BallThrowingDirection.CenterCenter ||
               direction == BallThrowingDirection.CenterTop)
                return PlayerHandSide.RightHand;
            else
                return PlayerHandSide.LeftHand;
        }
        else
        {
            if (direction == BallThrowingDirection.CenterBottum ||
             direction == BallThrowingDirection.CenterCenter ||
             direction == BallThrowingDirection.CenterTop)
                return PlayerHandSide.LeftHand;
            else
                return PlayerHandSide.RightHand;
        }
    }
}
