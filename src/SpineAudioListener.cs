/*
 * Plays sound for Spine animation events that carry an audio path, on either a world or a UI
 * skeleton. On awake it finds and initializes the skeleton components if needed and subscribes to
 * their animation state's events. It unsubscribes on disable and resubscribes on re-enable. The
 * static CheckAudioListener helpers add this component only when the skeleton data defines at
 * least one audio event.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using Object = System.Object;

public class SpineAudioListener : BaseObject
{

    public SkeletonAnimation skAnim;
    public SkeletonGraphic skAnimUGUI;
    protected override void OnAwake()
    {
        base.OnAwake();
        // Components are looked up only when neither field is set in the inspector.
        if (skAnim == null && skAnimUGUI == null)
        {
            skAnim = GetComponent<SkeletonAnimation>();
            skAnimUGUI = GetComponent<SkeletonGraphic>();
        }
        // A skeleton that is not yet initialized has no animation state to subscribe to, so it is
        // initialized first.
        if (skAnim != null && skAnim.state == null)
        {
            skAnim.Initialize(false);
        }
        
        if (skAnimUGUI != null && skAnimUGUI.AnimationState == null)
        {
            skAnimUGUI.Initialize(false);
        }
        
        AddEvent();
        
    }

    private void AddEvent()
    {
        if (skAnim != null)
        {
            skAnim.state.Event += HandleEvent;
        }
        
        if (skAnimUGUI != null)
        {
            skAnimUGUI.AnimationState.Event += HandleEvent;        
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Resubscribes only once isStarted is set, restoring the handler that OnDisable removed;
        // OnAwake covers the first subscription.
        if (isStarted)
        {
            AddEvent();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (skAnim != null)
        {
            skAnim.state.Event -= HandleEvent;        
        }

        if (skAnimUGUI != null)
        {
            skAnimUGUI.AnimationState.Event -= HandleEvent;
        }
    }

    public void HandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (!string.IsNullOrEmpty(e.Data.AudioPath))
        {
            var audioPath = e.Data.AudioPath;
            // The file extension is dropped; for example, "voice/hi.wav" becomes "voice/hi". A
            // path with no dot is used unchanged.
            var index = audioPath.LastIndexOf('.');
            var eventName = index < 0 ? audioPath : audioPath.Substring(0, index);
            // When both are assigned, the world skeleton is preferred for the log line.
            var skeleton = skAnim != null ? skAnim.Skeleton : skAnimUGUI.Skeleton;
            Debug.Log("播放动画音效：" + skeleton.data.Name + " event：" + eventName);
            GameController.PlayAniAudio(eventName, e.Volume);
        }
    }

    /// <summary>
    /// 检测播放语音音效
    /// </summary>
    /// <param name="skAnim"></param>
    public static void CheckAudioListener(SkeletonAnimation skAnim)
    {
        // Works only in play mode; skeletons without audio events get no listener.
        if (!Application.isPlaying)  return;
        if (skAnim == null) return;
        var skeleton = skAnim.Skeleton;
        if (skeleton == null) return;
        var skeletonData = skeleton.Data;
        if (skeletonData == null) return;
        var isHavaVoice = false;
        foreach (var item in skeletonData.Events)
        {
            if (!string.IsNullOrEmpty(item.AudioPath))
            {
                isHavaVoice = true;
                break;
            }
        }

        // The GetComponent check keeps repeated calls from adding a second listener.
        if (isHavaVoice && skAnim.gameObject.GetComponent<SpineAudioListener>() == null)
        {
            skAnim.gameObject.AddComponent<SpineAudioListener>();
        }
    }

    /// <summary>
    /// 检测播放语音音效UI
    /// </summary>
    /// <param name="skAnim"></param>
    public static void CheckAudioListener(SkeletonGraphic skAnim)
    {
        if (!Application.isPlaying)  return;
        if (skAnim == null) return;
        var skeleton = skAnim.Skeleton;
        if (skeleton == null) return;
        var skeletonData = skeleton.Data;
        if (skeletonData == null) return;
        var isHavaVoice = false;
        foreach (var item in skeletonData.Events)
        {
            if (!string.IsNullOrEmpty(item.AudioPath))
            {
                isHavaVoice = true;
                break;
            }
        }

        if (isHavaVoice && skAnim.gameObject.GetComponent<SpineAudioListener>() == null)
        {
            skAnim.gameObject.AddComponent<SpineAudioListener>();
        }
    }
}
