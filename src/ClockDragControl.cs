/*
 * Turns circular drag input into a clock time. Each drag move maps the drag angle to minutes and
 * the full-turn count to hours, redraws both hands, and asks the clock to check the new time. The
 * hour at drag start is cached, so turns counted during one drag add to it. A one-shot sound plays
 * at drag start and end, and a looping sound object stays active while dragging.
 */
using UnityEngine;

public class ClockDragControl : EgoDragAround
{
    public Transform hourStick;
    public Transform mimutesStick;
    public Clock_cc13_1 clock;
    public LoopAudio draging;
    public EffectAudio play;

    protected override void OnDragAngleBeginHandle(float angle, int count)
    {
        base.OnDragAngleBeginHandle(angle, count);
        cacheHour = curHour;
        play.Play();
        draging.gameObject.SetActive(true);
    }

    protected override void OnDragAngleMoveHandle(float angle, int count)
    {
        base.OnDragAngleMoveHandle(angle, count);
        // A zero angle is skipped, which leaves the hands unchanged.
        if (angle == 0)
            return;
        angle = EgoTool.RotationBetween360(-angle);
        // Hours add the base class's turn count to the hour cached at drag start, so they can
        // exceed 11; CurrentHour reduces them modulo 12.
        int hour = cacheHour + count;
        // Minutes use 6 degrees each and are truncated, so 93 degrees gives 15 minutes.
        int minutes = (int)(angle / minutesToDegrees);
        UpdateClock(hour, minutes);
        clock.CheckUnlock(CurrentHour, CurrentMinutes);
    }

    protected override void OnDragAngleEndHandle(float angle, int count)
    {
        base.OnDragAngleEndHandle(angle, count);
        play.Play();
        draging.gameObject.SetActive(false);
    }

    public void UpdateClock(int hour, int minutes)
    {
        this.curHour = hour;
        this.curMinutes = minutes;
        ChangeHour(hour, minutes);
        ChangeMinutes(minutes);
    }

    #region 分秒时钟

    private const float hoursToDegrees = 360.0f / 12;
    private const float minutesToDegrees = 360.0f / 60;

    private int curHour;//定义当前小时
    private int curMinutes;//定义当前分钟
    int cacheHour;

    private void ChangeHour(int hour, int minutes)
    {
        // The hour hand moves 30 degrees per hour plus a fraction for the minutes. For 3:30 that
        // gives -90 + -15 = -105 degrees.
        float hourAngle = hour * -hoursToDegrees;
        float minutesAngle = minutes / 60.0f * -hoursToDegrees;
        ExtraTransform.SetLocalAngleZ(hourStick, hourAngle + minutesAngle);
    }

    private void ChangeMinutes(int minutes)
    {
        ExtraTransform.SetLocalAngleZ(mimutesStick, minutes * -minutesToDegrees);
    }

    /// <summary>
    /// 当前时间
    /// </summary>
    public int CurrentHour
    {
        get
        {
            // Hours are kept unbounded internally and reduced here, so 14 reads as 2.
            return curHour % 12;
        }
    }

    public int CurrentMinutes
    {
        get
        {
            return curMinutes;
        }
    }

    protected override float CurrentAngle
    {
        // Derived from minutes alone, matching the minute hand's rotation; the hour hand does not
        // affect it.
        get { return EgoTool.RotationBetween360(curMinutes * -minutesToDegrees); }
    }

    #endregion 分秒时钟
}
