/*
 * Throw directions, where center ones map to the hand opposite the player's side, and per-ball
 * session outcomes.
 */
using UnityEngine;

public enum BallThrowingDirection
{
    RightTop,
    RightBottum,
    RightCenter,

    LeftTop,
    LeftBottum,
    LeftCenter,

    CenterTop,
    CenterBottum,
    CenterCenter
}

public enum SessionScore
{
    Out = 1,
    Two = 2,
    Three = 3,
    Four = 4,
    Six = 6,

    Miss = 0
}
