/*
 * Animates the time-up banner: enabling restarts the position tween, and when that tween ends,
 * EndTweenPosition restarts the scale tween and plays the board's koong effect.
 */
using UnityEngine;
using GAME;

public class TimeUp : MonoBehaviour
{
    public TweenPosition twPosition;
    public TweenScale twScale;
    public BlockManager blockMgr;

    void OnEnable()
    {
        twPosition.PlayForward();
        twPosition.ResetToBeginning();

        twPosition.enabled = true;
    }

    public void EndTweenPosition()
    {
        twScale.PlayForward();
        twScale.ResetToBeginning();

        twScale.enabled = true;

        blockMgr.PlayKoong();
    }
}
