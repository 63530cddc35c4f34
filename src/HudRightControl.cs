/*
 * Shows the six balls of the current over as text cells, plus the overs count. A cell reads W for
 * Out, a dot for Miss, and the score's integer value otherwise.
 */
using UnityEngine;

public sealed class HudRightControl : MonoBehaviour 
{
	public GUIText oversText;
	public GUIText[] currentPoints = new GUIText[6];

	#region Singletone

	public static HudRightControl control = null;

	void Awake()
	{
		control = this;
	}

	#endregion
	
	// Use this for initialization
	void Start () 
	{
		ResetPoints();
	}

	public void ResetPoints()
	{
		foreach (var item in currentPoints)
		{
			item.text = string.Empty;
		}
	}

	public void ChangePlayerScore(SessionScore score, int scoreId)
	{
        // Indices outside the array are ignored, and so are unassigned cells.
        if (scoreId < 0 || scoreId >= currentPoints.Length)
            return;

		if (currentPoints[scoreId] != null)
		{
			var item = currentPoints[scoreId];

			if (score == SessionScore.Out)
			{
				item.text = "W";
			}
			else if (score == SessionScore.Miss)
			{
				item.text = ".";
			}
			else
			{
				item.text = ((int)score).ToString();
			}
		}
	}

	public void SetOversPoints(int oversCount, int throwedCount)
	{
		if (oversText)
		{
			// E.g. 2 overs with 3 balls thrown shows as 2.3.
			oversText.text = oversCount + "." + throwedCount;
		}
	}
}
