using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the latest log lines from the moment it is created and, once logOnGUI is set, draws them
/// on screen.
/// </summary>
public class EgoLogOutput : MonoBehaviour
{
	public static EgoLogOutput instance;

	public bool logOnGUI;
	public int maxLines = 50;

	private readonly List<string> lines = new List<string>();

	/// <summary>
	/// Creates the single instance, kept across scene loads, on the first call.
	/// </summary>
	public static void CheckCreate()
	{
		if (instance != null)
		{
			return;
		}
		GameObject go = new GameObject("EgoLogOutput");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<EgoLogOutput>();
	}

	void OnEnable()
	{
		Application.logMessageReceived += OnLogMessage;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= OnLogMessage;
	}

	private void OnLogMessage(string condition, string stackTrace, LogType type)
	{
		lines.Add(type == LogType.Log ? condition : type + ": " + condition);
		if (lines.Count > maxLines)
		{
			lines.RemoveAt(0);
		}
	}

	void OnGUI()
	{
		if (!logOnGUI)
		{
			return;
		}
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		foreach (string line in lines)
		{
			GUILayout.Label(line);
		}
		GUILayout.EndArea();
	}
}
