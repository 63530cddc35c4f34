/*
 * Drives the left HUD: a score-pair text, a choice between the projected and current-rate labels,
 * and a thumb that slides along a bar by percent. Start measures the thumb's path from its initial
 * local x to the mirrored x on the other side of the parent. SetThumbMovePercent and ResetThumbPos
 * therefore assume Start has run.
 */
using UnityEngine;
using System;

public class HudLeftControl : MonoBehaviour
{
    public GUIText playerOppPoints, currentRRPoints, projectedPoints, projected, currentRR;

    private float powerHudWidth;
    
    private SpriteRenderer renderer;

    private Transform thumbTransform;

    private float thumbStartPos;
    private float thumbLastPos;
    private float thumbPathLenght;

    #region Singletone

    public static HudLeftControl control = null;

    void Awake()
    {
        control = this;
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        powerHudWidth = renderer.sprite.texture.width;
        thumbTransform = transform.GetChild(0);

        thumbStartPos = thumbTransform.localPosition.x;
        // The end point mirrors the start about the parent's origin, e.g. a start of -2 gives an
        // end of 2 and a path length of 4.
        thumbLastPos = -thumbStartPos;

        thumbPathLenght = thumbLastPos - thumbStartPos;

		showProjectedPoints = true;
    }

	/// <summary>
	/// When true, shows the projected pair and hides the current-rate pair; when false, the
	/// reverse. Nothing changes unless all four texts are assigned.
	/// </summary>
	public bool showProjectedPoints
	{
		set
		{
			if (projectedPoints && currentRRPoints && projected && currentRR)
			{
				projectedPoints.gameObject.SetActive(value);
				projected.gameObject.SetActive(value);

				currentRRPoints.gameObject.SetActive(!value);
				currentRR.gameObject.SetActive(!value);
			}
		}
	}

    public void SetPlayerOppPoints(int playerPoints, int oppPoints)
    {
        if (playerOppPoints)
        {
            playerOppPoints.text = playerPoints + "/" + oppPoints;
        }
    }

    public void SetThumbMovePercent(float percent)
    {
        if (thumbTransform == null || percent < 0 || percent > 100)
            return;

        // E.g. 25 percent of a path length of 4 moves the thumb 1 unit, from -2 to -1.
        float resultMove = (percent / 100f) * thumbPathLenght;

        Vector2 newPos = thumbTransform.localPosition;
        newPos.x = thumbStartPos + resultMove;
        thumbTransform.localPosition = newPos;
    }

    public void ResetThumbPos()
    {
        Vector2 newPos = thumbTransform.localPosition;
        newPos.x = thumbStartPos;
        thumbTransform.localPosition = newPos;
    }

	public void SetCurrentRRPoints (float points)
	{
		if (currentRRPoints)
		{
			// Rounded to one decimal place, e.g. 7.26 shows as 7.3.
			double result = Math.Round(points, 1);
			currentRRPoints.text = result.ToString();
		}
	}

	public void SetProjectedPoints (int points)
	{
		if (projectedPoints != null)
		{
			projectedPoints.text = points.ToString();
		}
	}
}
