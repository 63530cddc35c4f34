/// <summary>
/// Tracks one player's scoring. Each SetSessionScore call records the score, adds its integer value
/// to the opponent for Out or Miss and to the player otherwise, and uses up one of six balls.
/// Continue refills the six balls and counts a finished over once all are used.
/// </summary>
public sealed class GameSession
{
	public readonly PlayerHandSide playerSide;

	public int projected = 0;
	public float currentRR = 0;

	public GameSession(PlayerHandSide side)
	{
		playerSide = side;
		playerPoints = 0;
		opponentPoints = 0;
		playerLastScore = SessionScore.Miss;
		playerBalls = 6;
	}

	public int playerPoints { get; private set; }

	public int opponentPoints { get; private set; }

	public SessionScore playerLastScore { get; private set; }

	public int playerBalls { get; private set; }

	public int overs { get; private set; }

	public int ballsLeft
	{
		get { return playerBalls; }
	}

	public int ballsThrowed
	{
		get { return 6 - playerBalls; }
	}

	public void SetSessionScore(SessionScore score)
	{
		if (playerBalls >= 0)
		{
			playerLastScore = score;

			if (score == SessionScore.Out || score == SessionScore.Miss)
			{
				opponentPoints += (int) score;
			}
			else
			{
				playerPoints += (int) score;
			}

			playerBalls--;
		}
	}

	public void Continue()
	{
		if (playerBalls <= 0)
		{
			playerBalls = 6;
			overs++;
		}
	}
}
