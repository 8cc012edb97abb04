// The example host: it does the engine's part for the game's scripts. It registers the scenes (built
// in Scenes.cs), loads scene 0, then runs a command script, one command a line: the file named as its
// argument, else standard input. README.md lists the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register();
		// The file named as the first argument is the script; with no argument, commands are read
		// from standard input, so a script can be piped in.
		Run(args.Length > 0 ? File.OpenText(args[0]) : Console.In, Console.Out);
	}

	public static void Run (TextReader script, TextWriter output)
	{
		Debug.output = output;
		// Reset clears every object, kept object, timer, coroutine and the quit flag left by an
		// earlier run, so one process can run several scripts in a row. Only then is the menu
		// scene built.
		Engine.Reset();
		Engine.Load(0);
		Execute(script, output);
	}

	// Runs commands on the scene as it stands.
	public static void Execute (TextReader script, TextWriter output)
	{
		// Debug.output is set here as well as in Run, so a caller that runs Execute alone on a
		// scene it already has still gets the engine's log in the same writer.
		Debug.output = output;
		string line;
		// The quit flag is checked before each read, so once a frame ends the game, no later line
		// is read and the quit note below is written.
		while (!Application.quit && (line = script.ReadLine()) != null)
		{
			// Everything from the first # on is a comment. A line that is blank or holds only a
			// comment is skipped: "frames 10  # wait" becomes "frames 10".
			line = line.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			// Any exception in a command is reported as one error line, and the script goes on
			// with the next line. This includes a bad number, a missing object or a missing word,
			// which gives an index error.
			try { Do(line.Split(' '), line, output); }
			catch (Exception e) { output.WriteLine("error: " + line + ": " + e.Message); }
		}
		if (Application.quit) output.WriteLine("quit: the game ended itself");
	}

	/// <summary>
	/// w is the line split at single spaces, so two spaces in a row make an empty word. w[0] is the
	/// command.
	/// </summary>
	static void Do (string[] w, string line, TextWriter output)
	{
		// rest is everything after the command word, so a name that contains spaces stays whole
		// for hold, release, axis and portal.
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "load": Engine.Load(int.Parse(w[1])); break;
			// The loop stops early if a step ends the game. A count of zero or less runs no frame.
			case "frames": for (int i = int.Parse(w[1]); i > 0 && !Application.quit; i--) Engine.Step(); break;
			case "hold": Input.Hold(rest); break;
			case "release": Input.Release(rest); break;
			// The axis name is everything up to the last space, and the value is the last word:
			// "axis Mouse X 0.5" sets "Mouse X" to 0.5.
			case "axis": Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(w.Last())); break;
			case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
			case "click": GUI.Click(Number(w[1]), Number(w[2])); break;
			case "add":
				// Adding by name gives null when no Component type has that name, and that null is
				// turned into an error here.
				if (Find(w[1]).AddComponent(w[2]) == null) throw new Exception("no component " + w[2]);
				break;
			case "set":
			case "get":
				MemberInfo m;
				// The words are: object name, component type name, dotted member path, then for
				// set the value. The value is every word from the fifth on, joined by single
				// spaces, as in "set Spaceman ThrusterController thrustPower 250".
				object owner = Owner(w, out m);
				FieldInfo f = m as FieldInfo;
				PropertyInfo p = m as PropertyInfo;
				// Owner only returns a field or a property, so exactly one of f and p is set.
				if (w[0] == "get")
					output.WriteLine(w[1] + " " + w[2] + " " + w[3] + " = " + Show(f != null ? f.GetValue(owner) : p.GetValue(owner)));
				else if (f != null)
					f.SetValue(owner, Value(f.FieldType, string.Join(" ", w.Skip(4))));
				else
					p.SetValue(owner, Value(p.PropertyType, string.Join(" ", w.Skip(4))));
				break;
			// Step clears this list just before OnGUI, so it holds what was drawn in the last
			// frame.
			case "gui": foreach (string d in GUI.drawn) output.WriteLine(d); break;
			case "portal":
				// The game page calls back the object and method that the sign-in loader named.
				Match call = Regex.Match(string.Join("\n", Application.evals), @"initAPI\('(\w+)', '(\w+)'\)");
				if (!call.Success) throw new Exception("no sign-in loader asked the page");
				Find(call.Groups[1].Value).SendMessage(call.Groups[2].Value, rest);
				break;
			case "quality": QualitySettings.SetQualityLevel(int.Parse(w[1])); break;
			default: throw new Exception("unknown command");
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way under any machine locale.
	/// </summary>
	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find (string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no object " + name);
		return go;
	}

	// The owner of the last member on the dotted path, and that member.
	static object Owner (string[] w, out MemberInfo member)
	{
		// The component is looked up by its simple type name, not by its namespace-qualified name.
		object owner = Find(w[1]).GetComponent(w[2]);
		if (owner == null) throw new Exception("no component " + w[2] + " on " + w[1]);
		string[] path = w[3].Split('.');
		// Each step but the last reads the member's value and moves on to it. With
		// "smooth.Location" on MasterCamera, the first step reads the smooth field, and the Smooth
		// object is returned with its Location member.
		for (int i = 0; ; i++)
		{
			// Static members count too, and FlattenHierarchy exposes inherited statics, so "get
			// theOracle theOracle currentLevelID" works. The first field or property with that
			// name is taken; methods are ignored.
			member = owner.GetType().GetMember(path[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
				.FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
			if (member == null) throw new Exception("no member " + path[i]);
			if (i == path.Length - 1) return owner;
			owner = member is FieldInfo ? ((FieldInfo)member).GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
		}
	}

	/// <summary>
	/// The checks run in this order, and the last falls back to a number. For an int, "3" gives 3.
	/// Convert rounds half to even, so "2.5" gives 2.
	/// </summary>
	static object Value (Type type, string text)
	{
		if (type == typeof(string)) return text;
		if (type == typeof(bool)) return bool.Parse(text);
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(LayerMask)) return (LayerMask)int.Parse(text);
		if (type == typeof(GameObject)) return Find(text);
		// A Vector3 needs at least three comma-separated numbers, as in "1,2,3". Spaces around
		// each number are allowed by float parsing.
		if (type == typeof(Vector3)) return new Vector3(Number(text.Split(',')[0]), Number(text.Split(',')[1]), Number(text.Split(',')[2]));
		if (type.IsArray)
		{
			string[] items = text.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			// Each comma-separated item is converted by the element type, so "Pad1,Pad2" fills a
			// GameObject array by object name.
			for (int i = 0; i < items.Length; i++) array.SetValue(Value(type.GetElementType(), items[i]), i);
			return array;
		}
		// GetComponent gives null when the named object lacks that component, so the member is set
		// to null instead of failing.
		if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
		return Convert.ChangeType(Number(text), type, CultureInfo.InvariantCulture);
	}

	static string Show (object value)
	{
		// Floats are shown with at most three decimals: 0.12345 shows as 0.123, and 2 shows as 2.
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is bool) return (bool)value ? "true" : "false";
		// The bool operator makes a destroyed object show as null. Components are tested first so
		// that they show their object's name.
		if (value is Component) return ((Component)value) ? ((Component)value).gameObject.name : "null";
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
		return value == null ? "null" : value.ToString();
	}
}
