using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Shared helpers: index wrapping, instance lists, file listing, capture image IO, and the extension
/// methods the scripts call on lists, strings, ints and skeletons.
/// </summary>
public static class GameUtils
{
	/// <summary>
	/// Wraps index into 0..length-1, negatives too: -1 with length 5 gives 4, 5 gives 0. A length of 0
	/// or less gives 0.
	/// </summary>
	public static int LoopIndex(this int index, int length)
	{
		if (length <= 0)
		{
			return 0;
		}
		int result = index % length;
		return result < 0 ? result + length : result;
	}

	/// <summary>
	/// Makes list hold exactly number items: extra items are destroyed from the end, missing ones are
	/// instantiated from prefab under parent and activated (the prefab may be an inactive template).
	/// </summary>
	public static void SetInstancesNumber<T>(List<T> list, T prefab, int number, Transform parent) where T : Component
	{
		while (list.Count > number)
		{
			T last = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			if (last != null)
			{
				UnityEngine.Object.Destroy(last.gameObject);
			}
		}
		while (list.Count < number)
		{
			T item = UnityEngine.Object.Instantiate(prefab, parent);
			item.gameObject.SetActive(true);
			list.Add(item);
		}
	}

	/// <summary>
	/// The files of a folder, sorted, with '/' as separator. A missing folder gives an empty array.
	/// </summary>
	public static string[] DirectoryGetFiles(string path)
	{
		if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
		{
			return new string[0];
		}
		string[] files = Directory.GetFiles(path);
		for (int i = 0; i < files.Length; i++)
		{
			files[i] = files[i].Replace('\\', '/');
		}
		Array.Sort(files, StringComparer.Ordinal);
		return files;
	}

	/// <summary>
	/// A random element, or default(T) for an empty list.
	/// </summary>
	public static T GetRandom<T>(this List<T> list)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// The elements one per line, e.g. for the log or the clipboard.
	/// </summary>
	public static string GetLog<T>(this List<T> list)
	{
		if (list == null)
		{
			return "";
		}
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < list.Count; i++)
		{
			if (i > 0)
			{
				builder.Append('\n');
			}
			builder.Append(list[i]);
		}
		return builder.ToString();
	}

	/// <summary>
	/// The number in the string, or 0 when it is not a whole number.
	/// </summary>
	public static int ToInt(this string s)
	{
		int result;
		return int.TryParse(s, out result) ? result : 0;
	}

	/// <summary>
	/// The names of all animations of the skeleton's data, in data order.
	/// </summary>
	public static List<string> GetAnimationName(this SkeletonAnimation skeletonAnimation)
	{
		List<string> names = new List<string>();
		var animations = skeletonAnimation.Skeleton.Data.Animations;
		for (int i = 0; i < animations.Count; i++)
		{
			names.Add(animations.Items[i].Name);
		}
		return names;
	}

	/// <summary>
	/// Capture images on disk: the file work runs on a worker thread, so the callbacks may come off
	/// the main thread; callers queue the result and use it in Update.
	/// </summary>
	public static class IO
	{
		[Serializable]
		public class ImageIOEventData
		{
			public string path;
			public byte[] bytes;
		}

		/// <summary>
		/// A width x height texture with the PNG/JPG bytes loaded into it (LoadImage takes the image's
		/// own size). Null or empty bytes leave it blank.
		/// </summary>
		public static Texture2D BytesToTexture2D(byte[] bytes, int width, int height)
		{
			Texture2D texture = new Texture2D(width, height);
			if (bytes != null && bytes.Length > 0)
			{
				texture.LoadImage(bytes);
			}
			return texture;
		}

		/// <summary>
		/// Reads the file on a worker thread and calls back with its path and bytes; bytes is null when
		/// the read fails, so every call gets exactly one callback.
		/// </summary>
		public static void LoadCaptureImageAsyn(string path, Action<ImageIOEventData> onLoaded)
		{
			Task.Run(() =>
			{
				byte[] bytes = null;
				try
				{
					bytes = File.ReadAllBytes(path);
				}
				catch (Exception)
				{
				}
				if (onLoaded != null)
				{
					onLoaded(new ImageIOEventData { path = path, bytes = bytes });
				}
			});
		}

		/// <summary>
		/// Captures the screen the camera renders to and returns it at once (screen size). The PNG of the
		/// same size is written to path + fileName on a worker thread; quality (a JPG's) does not apply to
		/// it. onSaved gets the file path and bytes (bytes null when the write fails).
		/// </summary>
		public static Texture2D SaveCaptureImageAsyn(Camera camera, string path, string fileName, Action<ImageIOEventData> onSaved, float quality)
		{
			if (camera == null)
			{
				Debug.LogError("SaveCaptureImageAsyn: camera can not be null");
				return null;
			}
			Texture2D shot = EgoTool.CaptureScreenshot(new Rect(0, 0, Screen.width, Screen.height));
			byte[] bytes = shot.EncodeToPNG();
			string filePath = path + fileName;
			Task.Run(() =>
			{
				byte[] written = bytes;
				try
				{
					string folder = Path.GetDirectoryName(filePath);
					if (!string.IsNullOrEmpty(folder))
					{
						Directory.CreateDirectory(folder);
					}
					File.WriteAllBytes(filePath, bytes);
				}
				catch (Exception)
				{
					written = null;
				}
				if (onSaved != null)
				{
					onSaved(new ImageIOEventData { path = filePath, bytes = written });
				}
			});
			return shot;
		}
	}

	/// <summary>
	/// Scene helpers; EndScene imports this class statically and uses nothing from it yet.
	/// </summary>
	public static class Scene
	{
	}
}
