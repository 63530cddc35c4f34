/*
 * Fades and grows a marker at one throw position to show where the next ball will arrive. Start
 * registers the marker with GameControl under its throwPoint value and hides it. Animate runs only
 * while playing, and each run restarts the fade from full white at the original scale.
 */
using UnityEngine;
using System.Collections;

public sealed class ThrowPoint : MonoBehaviour
{
    private SpriteRenderer renderer = null;
    private Vector2 defaultScale;

    public BallThrowingDirection throwPoint = BallThrowingDirection.LeftTop;

    /// <summary>
    /// Make throw point visible state
    /// </summary>
    public bool visible
    {
        get { return renderer.enabled; }
        set
        {
            renderer.enabled = value;
            if (renderer.enabled == true) renderer.color = Color.white;
        }
    }

    private void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        GameControl.control.SelectThrowPoint(throwPoint, this);
        defaultScale = transform.localScale;
        visible = false;
    }

    public void Animate()
    {
        if (GameData.GameProcess.isPlaying == false)
            return;

        StopAllCoroutines();
        StartCoroutine(AnimateAlphaCoroutin());
    }

    /// <summary>
    /// Each fixed step lowers alpha by 0.01 and adds 0.0025 to the scale, so a full run from alpha
    /// 1 takes 100 steps and ends 0.25 larger. Leaving play stops the loop early, and either way
    /// the marker ends hidden.
    /// </summary>
    private IEnumerator AnimateAlphaCoroutin()
    {
        visible = true;
        transform.localScale = defaultScale;

        Color color = renderer.color;
        float scale = transform.localScale.x;
        while (color.a > 0)
        {
            color.a -= 0.01f;
            scale += 0.0025f;

            yield return new WaitForFixedUpdate();
            renderer.color = color;
            transform.localScale = new Vector2(scale, scale);

            if (GameData.GameProcess.isPlaying == false)
            {
                visible = true;
                break;
            }
        }
        visible = false;
    }
}
