// The host's part, which Unity's player does for a built game: loads the Boot scene, runs the
// frames and passes on the user's input, typed as commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Execute(line);
		}
	}

	/// <summary>Registers the scenes, loads Boot and runs its first frame.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.Load("Boot");
		Engine.Frame();
	}

	/// <summary>Runs one command; one that acts on the scene is followed by a frame, or two when it loads a scene.</summary>
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "on":
				case "off":
					Find(rest).SetActive(words[0] == "on");
					break;
				case "type":
					Type(Find(words[1]), words.Length > 2 ? words[2] : "");
					break;
				case "click":
					Click(words[1], words.Length > 2 ? words[2] : null);
					break;
				case "hold":
				case "release":
					Input.SetMouseButton(words[0] == "hold");
					break;
				case "wait":
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					return;
				case "show":
					foreach (Text text in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t != null))
					{
						Console.WriteLine(text.name + ": " + text.text);
					}
					return;
				case "look":
					Console.WriteLine(Look(Find(rest)));
					return;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					return;
			}
			// A scene that this frame loaded wakes and starts in the next.
			if (Engine.Frame())
			{
				Engine.Frame();
			}
		}
		catch (Exception error)
		{
			Console.WriteLine(error.GetBaseException().Message);
		}
	}

	static GameObject Find(string name) => Engine.Find(name) ?? throw new ArgumentException("no object " + name);

	static void Type(GameObject field, string text)
	{
		InputField input = field.GetComponent<InputField>();
		if (input != null)
		{
			input.text = text;
		}
		else
		{
			field.GetComponent<Slider>().value = float.Parse(text, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>A button's OnClick: calls the method, or sets the property, on the active component of that type.</summary>
	static void Click(string target, string argument)
	{
		string[] parts = target.Split('.');
		Component script = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
			.FirstOrDefault(c => c.GetType().Name == parts[0]) ?? throw new ArgumentException("no active " + parts[0]);
		PropertyInfo property = script.GetType().GetProperty(parts[1]);
		if (property != null)
		{
			property.SetValue(script, Argument(argument, property.PropertyType));
			return;
		}
		MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1))
			?? throw new ArgumentException("no member " + target);
		method.Invoke(script, argument == null ? null : new[] { Argument(argument, method.GetParameters()[0].ParameterType) });
	}

	/// <summary>Text, a number, true/false, or an object's name passed as the object or its component.</summary>
	static object Argument(string text, System.Type type)
	{
		if (type == typeof(GameObject))
		{
			return Find(text);
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			return Find(text).GetComponent(type);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Look(GameObject target)
	{
		Sprite sprite = target.GetComponent<SpriteRenderer>()?.sprite ?? target.GetComponent<Image>()?.sprite;
		return target.name + (target.activeInHierarchy ? " active" : " inactive") + " position " + target.transform.position
			+ " scale " + target.transform.localScale + " sprite " + (sprite?.name ?? "none");
	}
}
