// The start: does the host's part. It loads the boot object (first argument, default MainObject), runs the stand-in's player
// loop and feeds it the player's devices, one command a line on standard input:
//   click <object>, drag <object> <dx> <dy>, tap <x> <y>, key <KeyCode>, type <InputField object> <text>,
//   wait <seconds>, tree, quit
// click presses at the object's place through the raycast; on a touch platform the pointer is one finger's touch.
// Log lines and tree output go to standard output. With no more input, the player ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;

public static class PlayerHost
{
	const float SettleSeconds = 0.5f;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Player.Boot();
		string bootName = args.Length > 0 ? args[0] : "MainObject";
		GameObject boot = Resources.Load<GameObject>(bootName);
		if (boot == null)
		{
			Console.WriteLine("Error: boot object Resources/" + bootName + " not found");
			return 1;
		}
		UnityEngine.Object.Instantiate(boot).name = boot.name;
		Run(1f);

		string line;
		while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			try
			{
				if (!Execute(line))
				{
					break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
		Player.End();
		Console.WriteLine("Player ended");
		return 0;
	}

	static void Run(float seconds)
	{
		int frames = (int)Math.Round(seconds * 60f);
		for (int i = 0; i < frames && !Player.QuitRequested; i++)
		{
			Player.Step();
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>Runs one command; false ends the player.</summary>
	static bool Execute(string line)
	{
		string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = parts[0].ToLowerInvariant();
		switch (command)
		{
			case "quit":
				Application.Quit();
				return false;
			case "wait":
				Run(Number(parts[1]));
				return true;
			case "tree":
				Console.Write(Tree());
				return true;
			case "click":
				HeadlessInput.TapOn(FindObject(line.Substring(line.IndexOf(' ') + 1).Trim()));
				break;
			case "drag":
				HeadlessInput.Drag(FindObject(parts[1]), Number(parts[2]), Number(parts[3]));
				break;
			case "tap":
				HeadlessInput.Tap(Number(parts[1]), Number(parts[2]));
				break;
			case "key":
				HeadlessInput.Key((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
				break;
			case "type":
				HeadlessInput.Type(FindObject(parts[1]), string.Join(" ", parts.Skip(2)));
				break;
			default:
				Console.WriteLine("Error: unknown command " + command);
				return true;
		}
		Run(SettleSeconds);
		return true;
	}

	static IEnumerable<GameObject> All(GameObject root)
	{
		yield return root;
		foreach (Transform child in root.transform)
		{
			foreach (GameObject go in All(child.gameObject))
			{
				yield return go;
			}
		}
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// The active object whose path ends with the given name or path; where several match, the one
	/// drawn last (on top) wins.
	/// </summary>
	public static GameObject FindObject(string path)
	{
		string suffix = "/" + path.Trim('/');
		GameObject found = null;
		foreach (GameObject root in Player.RootObjects())
		{
			foreach (GameObject go in All(root))
			{
				if (go.activeInHierarchy && ("/" + PathOf(go.transform)).EndsWith(suffix, StringComparison.Ordinal))
				{
					found = go;
				}
			}
		}
		if (found == null)
		{
			throw new ArgumentException("no active object " + path);
		}
		return found;
	}

	/// <summary>
	/// Every active object with text or a control under each canvas, layer by layer (the canvas's children): a screen or
	/// window heads what lies in it, a layer what lies outside the screens.
	/// </summary>
	public static string Tree()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in Player.RootObjects())
		{
			foreach (GameObject canvas in All(root))
			{
				if (!canvas.activeInHierarchy || canvas.GetComponent<Canvas>() == null
					|| (canvas.transform.parent != null && canvas.transform.parent.GetComponentInParent<Canvas>() != null))
				{
					continue;
				}
				foreach (Transform layer in canvas.transform)
				{
					GameObject heading = null;
					foreach (GameObject go in All(layer.gameObject))
					{
						if (!go.activeInHierarchy)
						{
							continue;
						}
						EgoScreen screen = go.GetComponentInParent<EgoScreen>();
						if (screen != null && !screen.transform.IsChildOf(layer))
						{
							screen = null;
						}
						GameObject owner = screen != null ? screen.gameObject : layer.gameObject;
						List<string> items = Describe(go).ToList();
						if (owner != heading && (items.Count > 0 || go == owner && screen != null))
						{
							heading = owner;
							sb.AppendLine(screen == null ? "Layer " + owner.name
								: (screen is EgoWindow ? "Window " : "Scene ") + owner.name + " (" + screen.GetType().Name + ")");
						}
						string path = PathOf(go.transform).Substring(PathOf(owner.transform).Length);
						foreach (string item in items)
						{
							sb.AppendLine("  " + (path.Length > 0 ? path.Substring(1) + " " : "") + item);
						}
					}
				}
			}
		}
		return sb.ToString();
	}

	static IEnumerable<string> Describe(GameObject go)
	{
		Text text = go.GetComponent<Text>();
		if (text != null)
		{
			yield return "text \"" + text.text + "\"";
		}
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null)
		{
			yield return "text \"" + mesh.text + "\"";
		}
		if (go.GetComponent<Button>() != null)
		{
			yield return "button";
		}
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null)
		{
			yield return "toggle " + (toggle.isOn ? "on" : "off");
		}
		Slider slider = go.GetComponent<Slider>();
		if (slider != null)
		{
			yield return "slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
		}
		InputField input = go.GetComponent<InputField>();
		if (input != null)
		{
			yield return "input \"" + input.text + "\"";
		}
	}
}
