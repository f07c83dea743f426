/*
 * Activates this object and plays its tween forward or backward, then calls Finished when the
 * tween ends. The finish listener is added only on the first play, so replays don't stack
 * callbacks.
 */
using UnityEngine;

public class HoleEffect: BaseEgoEffect
{
    public EgoPlayTween playTween;
    public bool isForward;
    bool addListenered = false;

    protected override void OnPlayHandle()
    {
        Show(true);
        if(!addListenered)
        {
            addListenered = true;
            playTween.AddOnFinished(OnEffectFinished);
        }
        playTween.Play(isForward);
    }

    private void OnEffectFinished()
    {
        Finished();
    }

    protected override void OnStopHandle()
    {
        playTween.Stop(true);
    }

    void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public bool IsShow
    {
        get
        {
            return playTween.tweenTarget.activeInHierarchy;
        }
    }
}
