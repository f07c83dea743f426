/*
 * Applies one of two anchor presets to this RectTransform by orientation. In play mode
 * AntiSetting's landscape flag overrides isHorizontal; outside play mode the inspector flag is
 * used, and OnValidate reapplies it on each inspector edit.
 */
using UnityEngine;

public class UIAutoFix : MonoBehaviour {

    [System.Serializable]
    public class AnchorData
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }

    public bool isHorizontal = true;
    public AnchorData horizontalData;
    public AnchorData verticalData;

    private void Start()
    {
        UpdateSize();
    }

    void OnValidate()
    {
        UpdateSize();
    }

    [ContextMenu("UpdateSize")]
    private void UpdateSize()
    {
        if (Application.isPlaying)
        {
            isHorizontal = AntiSetting.Instance.IsLandscape;
        }
        // This cast fails unless the object has a RectTransform.
        RectTransform rect = (RectTransform)transform;
        AnchorData cur = (isHorizontal ? horizontalData : verticalData);
        rect.anchorMin = cur.anchorMin;
        rect.anchorMax = cur.anchorMax;
    }
}
