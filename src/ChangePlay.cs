/*
 * Toggles an EgoPlayTween: Start plays it in startState, and each ChangeIsShow call plays it in
 * the opposite of the last state it set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;


public class ChangePlay : MonoBehaviour
{
    public EgoPlayTween tween;

    public bool startState;

    bool state;
    // Start is called before the first frame update
    void Start()
    {
        SetState(startState);
    }


    void SetState(bool state)
    {
        tween.Play(state);
        this.state = state;
    }

    public void ChangeIsShow()
    {
        SetState(!state);

    }

}
