using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does Unity's part. It loads the first scene, then reads one command a line from
/// standard input and runs a frame after each; end of input or Application.Quit ends it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>Registers the scenes and loads the first one.</summary>
	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel("Splash");
		Engine.Frame();
	}

	public static void Do(string line)
	{
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		float[] n = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (word[0])
		{
			case "wait":
				Engine.Run(n[0]);
				break;
			case "call":
				Call(word[1], word[2], string.Join(" ", word.Skip(3)));
				break;
			case "set":
				Set(word[1], string.Join(" ", word.Skip(2)));
				break;
			case "key":
				Engine.keys.Add(Enum.Parse<KeyCode>(word[1]));
				Engine.Frame();
				Engine.keys.Clear();
				break;
			case "tap":
				Engine.MouseDown(n[0], n[1]);
				Engine.MouseUp();
				break;
			case "drag":
				Engine.MouseDown(n[0], n[1]);
				for (int i = 1; i <= 10; i++)
				{
					Input.mousePosition = new Vector3(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10, 0);
					Engine.Frame();
				}
				Engine.MouseUp();
				break;
			case "show":
				Show(word.Length > 1 ? word[1] : "");
				break;
			case "focus":
				Engine.SendAll("OnApplicationFocus", false);
				break;
			default:
				Console.WriteLine("Unknown command: " + word[0]);
				return;
		}
		Engine.Frame();
	}

	/// <summary>What a button wired in the inspector does: a public method of a script on the named object.</summary>
	static void Call(string objectName, string method, string argument)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null)
		{
			Console.WriteLine("No object named " + objectName);
			return;
		}
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod(method);
			if (m == null)
				continue;
			ParameterInfo[] p = m.GetParameters();
			m.Invoke(script, p.Length == 0 ? null : new[] { Convert.ChangeType(argument, p[0].ParameterType, CultureInfo.InvariantCulture) });
			return;
		}
		Console.WriteLine("No method " + method + " on " + objectName);
	}

	/// <summary>Sets a Slider, Toggle or Text as a player would, firing its event.</summary>
	static void Set(string objectName, string value)
	{
		GameObject go = GameObject.Find(objectName);
		if (go.GetComponent<Slider>() is Slider slider)
			slider.value = float.Parse(value, CultureInfo.InvariantCulture);
		else if (go.GetComponent<Toggle>() is Toggle toggle)
			toggle.isOn = bool.Parse(value);
		else
			go.GetComponent<Text>().text = value;
	}

	static void Show(string prefix)
	{
		foreach (GameObject go in Engine.Objects.Where(o => o.name.StartsWith(prefix)))
		{
			string state = string.Concat(go.GetComponents<Component>().Select(c => c switch
			{
				Text t => " text=\"" + t.text + "\"",
				Slider s => " value=" + s.value + "/" + s.maxValue,
				Toggle t => " on=" + t.isOn,
				Button b => " interactable=" + b.interactable,
				Image i => (i.sprite == null ? "" : " sprite=" + i.sprite.name) + " alpha=" + i.color.a + (i.enabled ? "" : " disabled"),
				SpriteRenderer r => (r.sprite == null ? "" : " sprite=" + r.sprite.name) + " alpha=" + r.color.a,
				AudioSource a => a.isPlaying ? " playing" + (a.clip == null ? "" : "=" + a.clip.name) : "",
				_ => ""
			}));
			Console.WriteLine(go.name + " " + go.transform.position + state);
		}
	}
}
