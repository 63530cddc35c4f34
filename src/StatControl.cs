/*
 * Keeps a row of six bar cells for each of up to five games and reveals one row per game. Start
 * builds a GameStatistic for each assigned object, waiting a fixed step before each, and hides the
 * objects. The state event counts games: it reveals the next row whenever the game scene starts
 * with a full six balls. A return to the main menu clears the count and hides all rows.
 * ChangeCurrentGameCell writes into the current game's row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatControl : MonoBehaviour
{
	public GameObject[] statGameRuns = new GameObject[5];
	public int gameNumber { get; private set; }

	private List<GameStatistic> gamesStats = new List<GameStatistic>();

	#region Singletone

	public static StatControl control = null;

	void Awake()
	{
		control = this;

		// Default
		gameNumber = 0;

		// The static event would keep calling this component after it is destroyed, hence the
		// matching removal in OnDestroy.
		GameData.OnGameStateEvent += OnGameStateEvent;
	}

	void OnDestroy()
	{
		GameData.OnGameStateEvent -= OnGameStateEvent;
	}

	#endregion

	IEnumerator Start()
	{
		foreach (var statObj in statGameRuns)
		{
            if (statObj)
            {
                yield return new WaitForFixedUpdate();
                gamesStats.Add(new GameStatistic(statObj));
                statObj.SetActive(false);
            }
		}

		yield return new WaitForFixedUpdate();
		yield break;
	}

	public void ChangeCurrentGameCell(SessionScore score, int cellID)
	{
		// gameNumber is 1-based and stays 0 before the first game, so calls made then are ignored.
		if (gameNumber > 0 && gameNumber <= gamesStats.Count)
		{
			gamesStats[gameNumber - 1].SetCellPropertyByID (score, cellID);
		}
	}

	void OnGameStateEvent(GameState state)
	{
		if (state == GameState.GameScene)
		{
			if (GameControl.control.session.ballsLeft >= 6)
			{
				// New game
				gameNumber++;

				if (gameNumber <= gamesStats.Count)
				{
					gamesStats[gameNumber - 1].statObject.SetActive(true);
				}
			}
		}
		else if (state == GameState.MainMenu)
		{
			gameNumber = 0;
            foreach (var item in statGameRuns)
            {
                if (item)
                    item.SetActive(false);
            }
		}
	}

	private class GameStatistic
	{
		public readonly GameObject statObject;
		private SpriteRenderer[] spriteCells = new SpriteRenderer[6];

		public GameStatistic (GameObject gameStatObject)
		{
			statObject = gameStatObject;

			for (int i = 0; i < spriteCells.Length; i++)
			{
				spriteCells[i] = statObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
				spriteCells[i].enabled = false;
			}
		}

		public void SetCellPropertyByID(SessionScore score, int cellID)
		{
			if (cellID < 0 || cellID >= spriteCells.Length)
				return;

			Vector2 scale = spriteCells[cellID].transform.localScale;

			if (score == SessionScore.Out)
			{
				scale.y = -1;
			}
			else if (score == SessionScore.Miss)
			{
				scale.y = 0;
                scale.x = 0;
			}
			else
			{
				// Bar height is three times the score's integer value, e.g. a value of 4 gives 12.
				// Out flips the cell with -1 and Miss collapses it to zero size.
				scale.y = (int) score * 3;
			}
			
			spriteCells[cellID].enabled = true;
			spriteCells[cellID].transform.localScale = scale;
		}
	}
}
