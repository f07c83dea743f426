// Stand-in for NativeShare (asset-store plug-in that opens the system share sheet; headless: nothing is shared).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Collects what to share; Share() logs it and reports NotShared, as no share sheet exists here.</summary>
public class NativeShare
{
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
		if (!string.IsNullOrEmpty(filePath)) files.Add(filePath);
		return this;
	}

	public NativeShare SetCallback(ShareResultCallback callback)
	{
		this.callback = callback;
		return this;
	}

	public void Share()
	{
		Debug.Log("NativeShare: would share title=\"" + title + "\" subject=\"" + subject + "\" text=\"" + text +
			"\" files=[" + string.Join(", ", files) + "]: not shared (no share sheet)");
		callback?.Invoke(ShareResult.NotShared, null);
	}
}
