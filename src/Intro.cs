/*
 * Drives the intro scene's Spine animations from a numeric condition string held by the
 * DynamicObject on the same object. Each update parses the string into an IntroState, and OnChange
 * starts that stage's animations and hooks Spine completion and custom events that trigger the
 * later steps: the knife pick-up, the envelope opening that enables the next-level object, and the
 * light-off and zoom sequence. Camera post-processing stays off for the whole intro and is
 * switched back on when this object is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Intro : MonoBehaviour
{
    public SpineEvent highlight;
    public SpineEvent lighthouse;
    public SpineEvent envelope;  //信封包
    public SpineEvent knife;
    public SpineEvent table;
    public GameObject cameraEffect;  //镜头扭曲效果
    public ActionEvent maskEffect;

    public GameObject pickup;
    public GameObject useItem;  //使用物品
    public GameObject nextLevel;  //下一个场景
    private DynamicObject dynamicObject;

    private IntroState state;
    /// <summary>
    /// Last custom event name received from the highlight animation after stage st3; st4 waits for
    /// a later light-off only when this is "lightOn" and otherwise runs the light-off step at once.
    /// </summary>
    public string lighlightState;

    private PostProcessVolume postProcess;

    void Awake()
    {
        dynamicObject = GetComponent<DynamicObject>();
    }

    void Start()
    {
        postProcess = Camera.main.GetComponent<PostProcessVolume>();
        // Subscribing before SetCondition("") lets any update that call raises reach
        // OnUpdateCondition.
        dynamicObject.OnUpdateCondition += OnUpdateCondition;
        dynamicObject.SetCondition("");
        postProcess.enabled = false;
    }

    void OnUpdateCondition(string obj)
    {
        // The condition is 1-based: "1" maps to enum value 0 and "4" to value 3; a non-numeric
        // string makes int.Parse throw.
        state = (IntroState)(int.Parse(obj) - 1);
        OnChange();
    }

    void OnChange()
    {
        switch (state)
        {
            case IntroState.st1:
                lighthouse.LoopPlay("lighting1");
                highlight.LoopPlay("lighting2");
                envelope.LoopPlay("normal1");
                knife.LoopPlay("normal1");
                table.LoopPlay("normal1");
                // Uses the same 2.133 s delay that EnvelopeRandom reschedules itself with, so the
                // idle envelope keeps cycling until st3 cancels it.
                Invoke("EnvelopeRandom", 2.133f);
                break;
            case IntroState.st2:
                knife.Play("act1");
                knife.AddCustomEvent(GetKnife);
                highlight.LoopPlay("lighting2");
                useItem.SetActive(true);
                break;
            case IntroState.st3:
                CancelInvoke("EnvelopeRandom");
                envelope.Play("act2");
                envelope.OnComplete += OnPostcard;
                knife.Play("act2");
                knife.OnComplete += KnifeEnd;
                highlight.AddCustomEvent(LighlightEvent);
                useItem.SetActive(false);
                break;
            case IntroState.st4:
                if (lighlightState == "lightOff")
                    OnLightOff();
                else if (lighlightState == "lightOn")
                    OnLightOn();
                else
                    OnLightOff();
                break;
        }
    }

    private void OnPostcard(Spine.TrackEntry obj)
    {
        if (obj.Animation.Name == "act2")
        {
            nextLevel.SetActive(true);
            envelope.LoopPlay("normal2");
        }
    }

    private void OnLightOn()
    {
        cameraEffect.SetActive(true);
        highlight.AddCustomEvent(WaitLightOff);
    }

    private void OnLightOff()
    {
        envelope.SetZIndex(5);
        envelope.Play("act3");
        envelope.AddCustomEvent(ZoomIn);

        table.Play("act3");
    }

    private void WaitLightOff(string e)
    {
        if (e == "lightOff")
        {
            OnLightOff();
            highlight.AddCustomEvent(WaitLightOff);
        }
    }

    private void ZoomIn(string e)
    {
        if (e == "zoomIn")
        {
            maskEffect.Invoke();
            envelope.AddCustomEvent(ZoomIn);
        }
    }

    private void LighlightEvent(string e)
    {
        lighlightState = e;
    }

    private void KnifeEnd(Spine.TrackEntry obj)
    {
        if (obj.Animation.Name == "act2")
            knife.Destroy();
    }

    private void GetKnife(string e)
    {
        if (e == "getKnife")
            knife.LoopPlay("normal2");
    }

    public void EnvelopeRandom()
    {
        // Picks the alternate idle loop 20% of the time: Random.value below 0.8 keeps normal1.
        if (UnityEngine.Random.value < 0.8f)
            envelope.LoopPlay("normal1");
        else
            envelope.LoopPlay("normal1b");

        Invoke("EnvelopeRandom", 2.133f);
    }

    private void OnDestroy()
    {
        dynamicObject.OnUpdateCondition -= OnUpdateCondition;

        // Unity's null check skips the re-enable when the volume has already been destroyed.
        if (postProcess)
            postProcess.enabled = true;
    }
}
