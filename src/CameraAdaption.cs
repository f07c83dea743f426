/*
 * Sets the orthographic camera size from a design resolution at start, and again whenever
 * refreshRightNow is ticked. Landscape mode keeps the design width visible for the current screen
 * aspect. Portrait mode uses a fixed half design height. When EgoManager reports a full display,
 * the two modes swap.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class CameraAdaption : BaseObject
{
	public float devWidth = 1920f;
	public float devHeight = 1080f;
	public bool adaptByLandscape = true;
    public bool refreshRightNow = false;
    private Camera thisCamera;
    private float cameraSize;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		thisCamera = GetComponent<Camera>();
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		RefreshPos();
	}

	private void RefreshPos()
	{
		bool adaptLandscape = adaptByLandscape;
		if (EgoManager.IsFullDisplay())
		{
			// A full display flips the chosen mode, so adaptByLandscape true then uses the
			// portrait sizing.
			adaptLandscape = !adaptLandscape;
		}
		if (adaptLandscape)
		{
			AdaptByLandscape();
		}
		else
		{
			AdaptByPortrait();
		}
	}

	void AdaptByLandscape()
	{
		float height = Screen.height;
		float width = Screen.width;
		
		// Example: at 1920×1080 the scale is 1.778, screenSize is 1920 / 3.556 = 540 and the size
		// is 5.4. At 2400×1080 the scale is 2.222 and the size is 4.32. The 0.01 factor maps 100
		// design pixels to one world unit.
		float scale = width * 1f / height;
		float screenSize = devWidth / (2f * scale);
		thisCamera.orthographicSize = screenSize * 0.01f;
        cameraSize = thisCamera.orthographicSize;
    }

	void AdaptByPortrait()
	{
		// Example: devHeight 1080 gives 1080 / 2 × 0.01 = 5.4, whatever the screen size.
		thisCamera.orthographicSize = devHeight / 2f * 0.01f;
        cameraSize = thisCamera.orthographicSize;
    }

    void Update()
    {
        // One-shot trigger: it is reset before refreshing, so the size is recomputed once per
        // tick.
        if(refreshRightNow)
        {
            refreshRightNow = false;
            RefreshPos();
        }
    }

    public float CameraSize
    {
        get
        {
            return cameraSize;
        }
    }

    public bool IsInit
    {
        get
        {
            // True once either sizing has run with a positive result.
            return CameraSize > 0f;
        }
    }
}
