// Stand-in for NativeShare (asset-store plug-in that opens the system share sheet; headless: nothing is shared).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>Collects what to share; Share() logs it, records it in LastShared and reports NotShared, as no share sheet exists here.</summary>
public class NativeShare
{
	/// <summary>The last share asked for, as the share sheet would have been given it.</summary>
	public static NativeShare LastShared { get; private set; }

	public enum ShareResult { Unknown = 0, Shared = 1, NotShared = 2 }

	public delegate void ShareResultCallback(ShareResult result, string shareTarget);

	string subject = "", text = "", title = "";
	readonly List<string> files = new List<string>();
	ShareResultCallback callback;

	public NativeShare SetSubject(string subject)
	{
		this.subject = subject ?? "";
		return this;
	}

	public NativeShare SetText(string text)
	{
		this.text = text ?? "";
		return this;
	}

	public NativeShare SetTitle(string title)
	{
		this.title = title ?? "";
		return this;
	}

	public NativeShare AddFile(string filePath, string mime = null)
	{
		if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath)) files.Add(filePath);
		else Debug.LogError("File does not exist at path or permission denied: " + filePath);
		return this;
	}

	public NativeShare SetCallback(ShareResultCallback callback)
	{
		this.callback = callback;
		return this;
	}

	public string Subject { get { return subject; } }
	public string Text { get { return text; } }
	public string Title { get { return title; } }
	public IList<string> Files { get { return files.AsReadOnly(); } }

	public void Share()
	{
		LastShared = this;
		Debug.Log("NativeShare: would share title=\"" + title + "\" subject=\"" + subject + "\" text=\"" + text +
			"\" files=[" + string.Join(", ", files) + "]: not shared (no share sheet)");
		callback?.Invoke(ShareResult.NotShared, null);
	}
}
