/*
 * Shows a frame-rate label, refreshed at most once per updateInterval of real time from 1 divided
 * by the smoothed frame delta.
 */
using UnityEngine;

public class FPS : BaseObject
{
	public float updateInterval = 0.5f;

	private float lastInterval;
	private float fps;

	protected override void OnStart()
	{
		base.OnStart ();
		lastInterval = Time.realtimeSinceStartup;
	}
	
	void OnGUI()
	{
		GUILayout.Label("FPS：" + fps.ToString("f2"));
	}

	void Update()
	{
		if(Time.realtimeSinceStartup > lastInterval + updateInterval)
		{
			fps = 1f / Time.smoothDeltaTime;
			lastInterval = Time.realtimeSinceStartup;
		}
	}
}
