/*
 * Tween that drives the sprite material's _Size property. Each enable resets it to startSize, and
 * each tween update sets it to the current factor.
 */
using UnityEngine;

public class Effect_22_1:EgoTweener {
    public float startSize = 2;

    Material material;
    protected override void OnEnable () {
        base.OnEnable ();
        material = GetComponent<SpriteRenderer> ().material;
        material.SetFloat ("_Size", startSize);
    }
    protected override void OnUpdate (float factor, bool isFinished) {
        material.SetFloat ("_Size", factor);
    }
}
