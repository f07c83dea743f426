/*
 * Every frame, rebuilds the keys of the sibling CurveEffect's curve, keeping the key count but
 * giving key i time i and value sin(Time.time).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CurveEffectAniamtion : MonoBehaviour
{
    private CurveEffect curveEffect;

    public CurveEffect CurveEffect
    {
        get
        {
            // The component is looked up once and then cached.
            return curveEffect ?? (curveEffect = GetComponent<CurveEffect>());
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        List<Keyframe> keyframes = new List<Keyframe>();
        for (var i = 0; i < CurveEffect.curve.keys.Length; i++)
        {
            float value = Mathf.Sin(Time.time);
            keyframes.Add(new Keyframe(i, value));
        }

        CurveEffect.curve.keys = keyframes.ToArray();
    }
}
