/*
 * Makes a clickable sprite that switches the game to the level named in sceneName, either through
 * the scene switch effect or, with NotEffectMoveToTarget, after a plain delay.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider2D))]
public class Door : TouchInput
{

    [LevelAttribute]
    public string sceneName;
    private BoxCollider2D boxCollider2D;
    private SpriteRenderer spriteRenderer;
    public bool isPlayAudio = true;

    protected override void OnClick(Vector2 point)
    {
        // A click uses a 0.2 second transition, so input stays locked for 0.4 seconds.
        MoveTarget(0.2f);
    }

    public void MoveTarget(float Duration)
    {
        if (spriteRenderer)
        {
            // Multiplies every colour channel, alpha included, by 1.5 on top of the same boost
            // applied in OnAwake.
            spriteRenderer.color *= 1.5f;
        }
        GameController.PlayEffectAudio("change");
        GameController.LockSceneInput(Duration * 2);
        Debug.Log("场景移动：" + sceneName);
        LogicModule.Instance.ShowSceneSwitchEffect(Duration, true, () =>
        {
            EgoManager.Current.GotoLevel(sceneName);
        });
    }
    public void MoveTarget()
    {
        if (spriteRenderer && isPlayAudio)
        {
            GameController.PlayEffectAudio("change");
        }
        LogicModule.Instance.ShowSceneSwitchEffect(0.2f, true, () =>
        {
            EgoManager.Current.GotoLevel(sceneName);
        });
    }

    public void NotEffectMoveToTarget(float time)
    {
        // The method is found by its name, so renaming MoveTo stops the delayed switch.
        Invoke("MoveTo", time);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Cancelling here keeps a disabled door from loading the level later.
        CancelInvoke("MoveTo");

    }


    private void MoveTo()
    {
        EgoManager.Current.GotoLevel(sceneName);
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        spriteRenderer = GetComponent<SpriteRenderer>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        if (spriteRenderer)
        {
            spriteRenderer.color *= 1.5f;
        }
    }

}
