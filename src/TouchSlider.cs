/*
 * Pages a row of objects sideways with horizontal swipes while the game is in workState. All
 * objects move together by two units per swipe, and startSlidingNumber tracks which one should sit
 * at x = 0. A new swipe is accepted only once that object has settled there. GameData state
 * changes show the objects in workState and hide them otherwise.
 */
using UnityEngine;
using System.Collections;

public sealed class TouchSlider : MonoBehaviour
{
    public readonly float defaultPos = 0;
    /// <summary>
    /// Swipe thresholds are compared with the first touch's per-frame deltaPosition.x in screen
    /// pixels. Beyond 2 the row moves right, and below -2 it moves left.
    /// </summary>
    public readonly float lastPos = -2f;
    public readonly float nextPos = 2f;

    public GameState workState;
    public SlidingObjectMono[] slidingObjects = null;

    private int startSlidingNumber = 0;
    private float oldMousePosX = 0;

    private void Start()
    {
        startSlidingNumber = Mathf.Clamp(startSlidingNumber, 0, slidingObjects.Length);

        foreach (var obj in slidingObjects)
        {
            obj.gameObject.SetActive(false);
            obj.mySlider = this;
        }
        GameData.OnGameStateEvent += OnGameStateEvent;
    }

    private void OnDestroy()
    {
        GameData.OnGameStateEvent -= OnGameStateEvent;
    }
    
    private void Update()
    {
        if (GameData.gameState != workState || slidingObjects.Length <= 0)
            return;

        UpdateMobileTouch();
    }

    private void UpdateMobileTouch()
    {
        if (Input.touchCount <= 0 || !currentSlideAtPos)
            return;

        Touch touch = Input.GetTouch(0);

        if (touch.deltaPosition.x > nextPos)
            StartCoroutine(MoveSlidingObject(false));
        else if (touch.deltaPosition.x < lastPos)
            StartCoroutine(MoveSlidingObject(true));
    }
    
    /// <summary>
    /// Snaps every object to a whole x and sets its target two units left or right, then moves the
    /// index by one in the same direction. It then eases all objects toward their targets each
    /// fixed step until the new current object reaches x = 0, and snaps them again. Example:
    /// objects at 0, 2 and 4 with index 0; a left swipe targets -2, 0 and 2 and sets the index to
    /// 1, whose object ends at 0.
    /// </summary>
    private IEnumerator MoveSlidingObject(bool moveLeft)
    {
        for (int i = 0; i < slidingObjects.Length; i++)
        {
            SlidingObjectMono obj = slidingObjects[i];
            Vector2 pos = obj.transform.localPosition;

            pos.x = Mathf.Round(pos.x);

            obj.startPos = pos.x;
            obj.lastPos = pos.x - (moveLeft ? 2 : -2);

            obj.transform.localPosition = pos;
        }


        slideObjectIndex = slideObjectIndex + (moveLeft ? 1 : -1);
        yield return new WaitForFixedUpdate();

        while (currentSlideAtPos == false)
        {
            yield return new WaitForFixedUpdate();

            for (int i = 0; i < slidingObjects.Length; i++)
            {
                SlidingObjectMono obj = slidingObjects[i];
                Vector2 pos = obj.transform.localPosition;

                pos.x = Mathf.Lerp(pos.x, obj.lastPos, 10 * Time.deltaTime);
                obj.transform.localPosition = pos;
            }
        }

        foreach (var obj in slidingObjects)
        {
            Vector2 pos = obj.transform.localPosition;

            pos.x = Mathf.Round(pos.x);

            obj.transform.localPosition = pos;
        }
    }

    // Properties
    public bool currentSlideAtPos
    {
        // Rounds to two decimals, so 0.004 counts as settled and 0.006 does not. It needs a
        // current object, which Update ensures by skipping an empty array.
        get
        {
            double posValue = currentSlidingObject.transform.localPosition.x;
            return System.Math.Round(posValue, 2) == 0;
        }
    }

    public float deltaMousePositionX
    {
        get
        {
            double newMousePos = Input.mousePosition.x;
            // Horizontal mouse movement since the stored position, scaled by 10 and the frame time
            // and rounded to two decimals. oldMousePosX is stored only when the slider enters
            // workState.
            double deltaValue = (newMousePos - oldMousePosX) * 10f * Time.deltaTime;
            return (float)System.Math.Round(deltaValue, 2);
        }
    }

    public int slideObjectIndex
    {
        get { return startSlidingNumber; }
        // Clamping to the last valid index keeps paging past either end inside the array.
        set { startSlidingNumber = Mathf.Clamp(value, 0, slidingObjects.Length - 1); }
    }

    public SlidingObjectMono currentSlidingObject
    {
        get
        {
            if (slidingObjects.Length > 0 && startSlidingNumber < slidingObjects.Length)
                return slidingObjects[startSlidingNumber];
            return null;
        }
    }

    private void OnGameStateEvent(GameState state)
    {
        if (state == workState)
        {
            oldMousePosX = Input.mousePosition.x;
            foreach (var obj in slidingObjects)
                obj.gameObject.SetActive(true);
        }
        else
        {
            foreach (var obj in slidingObjects)
                obj.gameObject.SetActive(false);
        }
    }
}
