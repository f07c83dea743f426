/*
 * Central module for transitions and back input. On init it exposes itself as a static instance
 * and plays dark-fade and hole effects through EgoEffectManager. On each level entry it hides a
 * visible hole effect and lightens a darkened camera. Each frame, Escape sends a back action to
 * the current window, or to the current scene when no window is open.
 */
using UnityEngine;
using System;

public class LogicModule : EgoModule
{
    public DarkSwithEffect darkEffect;

    public HoleEffect holeEffect;

    private static LogicModule instance;

    public static LogicModule Instance { get { return instance; } }

    protected override void OnInitHandle()
    {
        base.OnInitHandle();
        instance = this;

        // Pay support is initialised only when hints are enabled in Config.
        if (Config.SupportHint)
        {
            PayControll.InitPayControll();
        }
    }

    public void LevelEntered()
    {
        // This hides the hole that ExampleMenuScene leaves covering the screen while it loads a
        // level.
        if (IsHoleShow)
        {
            Instance.ShowHoleEffect(false, false, null);
        }
        if (EgoManager.Inited && EgoManager.Current.IsCameraFadeDark)
        {
            ///画面变亮
            EgoManager.Current.DarkToLight(0.5f, null);
        }
    }

    public void ShowSceneSwitchEffect(float duration, bool lightToDark, Action finishHandle)
    {
        ShowSceneSwitchEffect(duration, lightToDark, false, finishHandle);
    }

    public void ShowSceneSwitchEffect(float duration, bool lightToDark, bool strong, Action finishHandle)
    {
        // A non-strong request is dropped while any effect is running, and its finish callback is
        // not invoked. Strong requests are passed on regardless.
        if (EgoEffectManager.IsRunning && !strong) return;//正在播放
        darkEffect.effectDuration = duration;
        darkEffect.toDark = lightToDark;
        EgoEffectManager.Play(darkEffect, strong, finishHandle);
    }

    public void ShowHoleEffect(bool isForward)
    {
        ShowHoleEffect(isForward, false, null);
    }

    public void ShowHoleEffect(bool isForward, bool strong, Action finishHandle)
    {
        // Same rule as the dark effect: a caller that waits on finishHandle gets no callback if
        // another effect is already running.
        if (EgoEffectManager.IsRunning && !strong) return;//正在播放
        holeEffect.isForward = isForward;
        EgoEffectManager.Play(holeEffect, strong, finishHandle);
    }

    public bool IsHoleShow
    {
        get
        {
            return holeEffect.IsShow;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The open window takes priority, so Escape closes or backs out of it before the scene
            // sees the key.
            if (GUIControl.CurrentWindow != null)
            {
                GUIControl.CurrentWindow.BackScreen();
            }
            else if (GUIControl.CurrentScene != null)
            {
                GUIControl.CurrentScene.BackScreen();
            }
        }
    }

    public void ShowSceneSwitchEffect(float duration, bool lightToDark)
    {
        ShowSceneSwitchEffect(duration, lightToDark, null);
    }

}
