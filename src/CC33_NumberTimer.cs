/*
 * Shows a two-digit countdown from 30 and reacts to a shot. ReStartRun starts Runing, which lowers
 * the number once per second through Invoke until it reaches 0, then hides the digits and plays
 * the logo tween. OnBomb judges the moment of the shot. At 0, with the fireworks object "empty"
 * and "cc33_logo1" not "not", it plays "act". Otherwise it plays "16" with an achievement, or
 * "actNot", pauses the countdown and restarts it later. The shown number lives in num, which all
 * of these share.
 */
using System.Collections.Generic;
using UnityEngine;

public class CC33_NumberTimer : DynamicObject
{
    public List<Sprite> numbersSprite;
    public List<Sprite> numbers2Sprite;

    public List<SpriteRenderer> renderers;
    public List<TweenScale> tweenScales;

    public EgoPlayTween playTween;
    public TweenScale logoImage;
    public int num;
    public DynamicObject cc33_fireworks;
    public DynamicObject cc33_Box;

    /// <summary>
    /// A shot is ignored while the fireworks are still playing "act".
    /// </summary>
    public void ClickShoot()
    {
        if (cc33_fireworks.condition == "act")
        {
            return;
        }
        cc33_Box.SetCondition("act2");
    }

    public void OnBomb()
    {
        //播放动画
        if (num == 0 && cc33_fireworks.condition == "empty" && GameController.GetDynamicCondition("cc33_logo1") != "not")
        {
            //特效
            cc33_fireworks.SetCondition("act");
            // This branch is reachable only after the countdown has run out, and its restart waits
            // 10 seconds instead of the 3.9 used below.
            logoImage.ResetToBeginning();
            logoImage.PlayForward();
            Invoke("ReStartRun", 10);
            return;
        }

        // Stopping on exactly 16 gives the special firework and the achievement; any other value
        // gives "actNot".
        if (num == 16)
        {
            cc33_fireworks.SetCondition("16");
            GameController.UnLockAchievement(DialogId.achivement_sixteenYears);
        }
        else
        {
            cc33_fireworks.SetCondition("actNot");
        }

        foreach (var item in tweenScales)
        {
            item.ResetToBeginning();
            item.PlayForward();
        }
        playTween.PlayForward();
        // Cancels the pending tick so the shown number freezes until ReStartRun fires 3.9 seconds
        // later.
        CancelInvoke("Runing");
        Invoke("ReStartRun", 3.9f);
    }


    /// <summary>
    /// Each enable shows 30 without starting the countdown; counting starts only through
    /// ReStartRun.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        SetNumber(MaxNumber);
    }

    /// <summary>
    /// Splits the number into two digits from its zero-padded text; for example, 7 gives "07" and
    /// digits 0 and 7, so only 0 to 99 fit. renderers[0] uses numbersSprite and later renderers use
    /// numbers2Sprite. tweenScales must run parallel to renderers.
    /// </summary>
    public void SetNumber(int number)
    {
        num = number;
        var str = number.ToString("00");
        var nums = new int[]{
            int.Parse(str[0].ToString()),
            int.Parse(str[1].ToString())
        };

        for (int i = 0; i < renderers.Count; i++)
        {
            var rednerer = renderers[i];
            var numbersSprite1 = i == 0 ? numbersSprite : numbers2Sprite;
            // The pulse plays only when a digit actually changes, so going from 30 to 29 pulses
            // just the second digit.
            if (rednerer.sprite != numbersSprite1[nums[i]])
            {
                tweenScales[i].ResetToBeginning();
                tweenScales[i].PlayForward();
                rednerer.sprite = numbersSprite1[nums[i]];
            }
            // 16, the winning value in OnBomb, is shown in a distinct tint.
            rednerer.color = number == 16 ? new Color(0.2f, 0.92f, 0.9f) : Color.white;
        }
    }

    /// <summary>
    /// Cancels any pending tick and shows 30.
    /// </summary>
    public void StopToMax()
    {
        CancelInvoke("Runing");
        SetNumber(MaxNumber);
    }

    static int MaxNumber
    {
        get
        {
            return 30;
        }
    }

    /// <summary>
    /// After this call the display has gone to 30 and then 29 in the same frame and keeps dropping
    /// one per second. The digits are shown again and the logo tween is rewound.
    /// </summary>
    public void ReStartRun()
    {
        num = MaxNumber + 1;
        StopToMax();
        Runing();
        logoImage.ResetToBeginning();
        foreach (var item in renderers)
        {
            item.gameObject.SetActive(true);
        }
    }

    void OnTimerEnd()
    {
        logoImage.PlayForward();
        foreach (var item in renderers)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reschedules itself every second; reaching 0 ends the chain, so no tick is left pending.
    /// </summary>
    void Runing()
    {
        SetNumber(num - 1);
        if (num == 0)
        {
            OnTimerEnd();
            return;
        }
        Invoke("Runing", 1);
    }
}
