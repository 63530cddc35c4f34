/*
 * Shows a tap area for one hand side and forwards taps to PlayerControl. Start registers it with
 * GameControl under hitSide and hides both sprites. AnimateClick and AnimateBounce set one sprite
 * to white and fade it, each first stopping any fade running on this object, so only one sprite
 * animates at a time.
 */
using UnityEngine;
using System.Collections;

public sealed class TouchControl : MonoBehaviour
{
    public PlayerHandSide hitSide = PlayerHandSide.LeftHand;
    public SpriteRenderer touchClickRenderer = null;
    public SpriteRenderer touchPointAnim = null;

    private void Start()
    {
        GameControl.control.SelectTouchHitSide(hitSide, this);
        if (touchClickRenderer != null)
            touchClickRenderer.enabled = false;
        if (touchPointAnim != null)
            touchPointAnim.enabled = false;
    }

    /// <summary>
    /// Holds full color for 0.25 s, then drops alpha by 0.025 per fixed step, about 40 steps from 1
    /// to 0. The renderer stays enabled at zero alpha, and leaving play leaves the color wherever
    /// the fade had reached.
    /// </summary>
    private IEnumerator AnimateBounceCoroutine(SpriteRenderer renderer)
    {
        Color color = renderer.color;
        
        yield return new WaitForSeconds(0.25f);

        while (color.a > 0f)
        {
            color.a -= 0.025f;
            
            yield return new WaitForFixedUpdate();
            renderer.color = color;


            if (GameData.GameProcess.isPlaying == false)
                yield break;
        }

        yield break;
    }

    public void AnimateClick()
    {
        if (GameData.GameProcess.isPlaying == false || touchClickRenderer == null)
            return;

        StopAllCoroutines();

        // make sure the renderer is visible
        touchClickRenderer.enabled = true;
        touchClickRenderer.color = Color.white;
        StartCoroutine(AnimateBounceCoroutine(touchClickRenderer));
    }

    public void AnimateBounce()
    {
        if (GameData.GameProcess.isPlaying == false || touchPointAnim == null)
            return;

        StopAllCoroutines();

        // make sure the renderer is visible
        touchPointAnim.enabled = true;
        touchPointAnim.color = Color.white;
        StartCoroutine(AnimateBounceCoroutine(touchPointAnim));
    }
    
    private void OnMouseDown()
    {
        if (GameData.GameProcess.isPlaying)
            PlayerControl.control.HitTouchSide(hitSide);
    }
}
