/*
 * On each enable, loops the SkeletonGraphic's "normal_cn" animation for Chinese and "normal_en"
 * for any other language, on track 0.
 */
using UnityEngine;
using Spine.Unity;

public class LocalizationSkeletonGraphic : MonoBehaviour
{
    private SkeletonGraphic skeletonGraphic;

    private void Awake()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
    }

    private void OnEnable()
    {
        skeletonGraphic.AnimationState.SetAnimation(0, UserData.CurrentLanguage == LanguageId.Chinese ? "normal_cn" : "normal_en", true);
    }
}
