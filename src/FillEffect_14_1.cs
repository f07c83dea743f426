/*
 * Plays a growing sprite-mask wipe when a fill colour appears or disappears, and locks scene input
 * meanwhile. PlayEffect picks the kind of wipe from the new colour's alpha and the opaque flag.
 * StartEffect hides the real sprite while the mask scales up, then restores it. LockInput holds
 * input off for a fixed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FillEffect_14_1 : MonoBehaviour {
    SpriteRenderer spriteRenderer;
    public Transform spriteMask;
    public SpriteRenderer maskRenderer;
    public float size;

    BoxCollider2D box;

    /// <summary>
    /// Records whether the last wipe left the shape filled; only a change of this flag starts a
    /// wipe.
    /// </summary>
    bool opaque = false;

    void Awake ()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        maskRenderer.sprite = spriteRenderer.sprite;

        box = GetComponent<BoxCollider2D>();
        // Final mask scale is the collider's diagonal times 5; a 4x3 box gives 5 × 5 = 25.
        size = box.size.magnitude * 5;
    }
    internal void PlayEffect(Color color1, Color color2)
    {
        SpriteMaskInteraction sp;
        // Going from filled to clear shows the old colour outside the growing mask, so the old
        // fill shrinks away. Going from clear to filled shows the new colour inside the mask. A
        // colour change while already filled starts no wipe.
        if (color2.a == 0 && opaque)
        {
            sp = SpriteMaskInteraction.VisibleOutsideMask;
            opaque = false;
            StartCoroutine(StartEffect(color1, sp));
        }
        else if (color2.a != 0 && !opaque)
        {
            sp = SpriteMaskInteraction.VisibleInsideMask;
            opaque = true;
            StartCoroutine(StartEffect(color2, sp));
        }

        // Input is locked on every call, whether or not a wipe started.
        StartCoroutine(LockInput());
    }

    IEnumerator LockInput()
    {
        GameController.OpenSceneInput = false;

        // The input lock is a fixed 1.33 seconds, independent of how long the wipe runs.
        yield return new WaitForSeconds(1.33f);

        GameController.OpenSceneInput = true;
    }

    IEnumerator StartEffect(Color color, SpriteMaskInteraction spriteMaskInteraction)
    {
        maskRenderer.gameObject.SetActive(true);
        spriteMask.gameObject.SetActive(true);
        spriteRenderer.enabled = false;

        maskRenderer.maskInteraction = spriteMaskInteraction;
        maskRenderer.color = color;
        float time = 0;
        while (time <= 1)
        {
            // time advances by deltaTime × 40 / size, so scale = size × time grows 40 units per
            // second. A size of 25 finishes in about 0.63 s.
            time += Time.deltaTime / size * 40;
            spriteMask.localScale = Vector3.one * size * time;
            yield return null;
        }

        maskRenderer.gameObject.SetActive(false);
        spriteMask.gameObject.SetActive(false);
        spriteRenderer.enabled = true;
    }
}
