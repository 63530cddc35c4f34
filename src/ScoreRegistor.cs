/*
 * Flashes a sprite for a scored value. Start maps each assigned sprite to its score and hides them
 * all. AnimateScore enlarges the matching sprite, then fades and shrinks it each physics step, and
 * finally hides every sprite again. Scores with no mapped sprite, such as Miss, show nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreRegistor : MonoBehaviour
{
	public SpriteRenderer outSprite;
	public SpriteRenderer twoSprite;
	public SpriteRenderer fourSprite;
	public SpriteRenderer freeSprite;
	public SpriteRenderer sixSprite;

	private Dictionary<SessionScore, SpriteRenderer> spriteScores = new Dictionary<SessionScore, SpriteRenderer>();

	#region Singletone

	public static ScoreRegistor control = null;

	void Awake()
	{
		control = this;
	}

	#endregion

	void Start()
	{
		if (outSprite)
		{
			spriteScores.Add (SessionScore.Out, outSprite);
		}

		if (twoSprite)
		{
			spriteScores.Add (SessionScore.Two, twoSprite);
		}

		// freeSprite is the one shown for SessionScore.Three.
		if (freeSprite)
		{
			spriteScores.Add (SessionScore.Three, freeSprite);
		}

		if (fourSprite)
		{
			spriteScores.Add (SessionScore.Four, fourSprite);
		}

		if (sixSprite)
		{
			spriteScores.Add (SessionScore.Six, sixSprite);
		}

		ResetSprites ();
	}

	public void AnimateScore(SessionScore score)
	{
		SpriteRenderer sprite;
		if (spriteScores.TryGetValue(score, out sprite))
		{
			// The fade leaves the color's alpha at 0
			sprite.enabled = true;
			sprite.color = Color.white;
			StartCoroutine(AnimateSpriteCoroutine(sprite));
		}
	}


	private IEnumerator AnimateSpriteCoroutine(SpriteRenderer sprite)
	{
		Color spriteColor = sprite.color;
		// Grows the sprite by half before fading; ResetSprites sets its scale back to one
		// afterwards.
		sprite.transform.localScale *= 1.5f;
		float scale = sprite.transform.localScale.x;

		while (spriteColor.a > 0)
		{
			// Starting from white, alpha 1 falls by 0.025 per fixed step, so the fade lasts about
			// 40 steps and shrinks the scale by about 0.1.
			spriteColor.a -= 0.025f;
			scale -= 0.0025f;

			yield return new WaitForFixedUpdate ();

			sprite.color = spriteColor;
			sprite.transform.localScale = new Vector3 (scale, scale, 1);
		}

		ResetSprites ();
		yield break;
	}

	private void ResetSprites()
	{
		foreach (var obj in spriteScores)
		{
			obj.Value.enabled = false;
			obj.Value.transform.localScale = Vector3.one;
		}
	}
}
