// The host's typed commands, one a line:
//   frames N | wait SECONDS              run the player loop
//   click Type.member.member.Method [args]  call a public method on the object reached from the live
//                                        component of Type (or Type's static member) through its fields,
//                                        as a button's on-click or an animation event does;
//                                        Type@Name: the live one on the object named Name
//   tap X Y | drag X1 Y1 X2 Y2            touches for the input controller
//   key NAME                             a key press (e.g. Escape, the back key) for one frame
//   texts                                each active Text with its object path
//   print Type.member.member             a value
//   quit
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			try
			{
				if (words[0] == "quit")
					break;
				Do(words, output);
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
			}
			output.Flush();
			// The game asked the engine to quit (the quit popup).
			if (Application.quitRequested)
				break;
		}
	}

	static void Do(string[] w, TextWriter output)
	{
		switch (w[0])
		{
			case "frames":
				Engine.Frames(int.Parse(w[1]));
				break;
			case "wait":
				Engine.Seconds(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "click":
				Click(w[1], w.Skip(2).ToArray(), output);
				break;
			case "print":
				output.WriteLine(w[1] + " = " + Show(Resolve(w[1].Split('.'))));
				break;
			case "texts":
				foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
					output.WriteLine(PathOf(text.transform) + ": " + text.text);
				break;
			case "tap":
				Touch(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[1]), F(w[2])));
				break;
			case "drag":
				Touch(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
				break;
			case "key":
				Input.Set(new UnityEngine.Touch[0], (KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Engine.Frame();
				Input.Set(new UnityEngine.Touch[0]);
				Engine.Frame();
				break;
			default:
				output.WriteLine("error: unknown command " + w[0]);
				break;
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// A touch begins at one point, moves to the other over a few frames (at least 5, at most half a
	// unit a frame, as a finger does), and ends there.
	static void Touch(Vector2 from, Vector2 to)
	{
		Input.Set(new[] { new UnityEngine.Touch { phase = TouchPhase.Began, position = from } });
		Engine.Frame();
		int moves = Math.Max(5, (int)Math.Ceiling(Vector2.Distance(from, to) / 0.5f));
		if (from != to)
			for (int i = 1; i <= moves; i++)
			{
				Input.Set(new[] { new UnityEngine.Touch { phase = TouchPhase.Moved, position = Vector2.MoveTowards(from, to, Vector2.Distance(from, to) * i / moves) } });
				Engine.Frame();
			}
		Input.Set(new[] { new UnityEngine.Touch { phase = TouchPhase.Ended, position = to } });
		Engine.Frame();
		Input.Set(new UnityEngine.Touch[0]);
		Engine.Frame();
	}

	static void Click(string path, string[] args, TextWriter output)
	{
		string[] parts = path.Split('.');
		object target = Resolve(parts.Take(parts.Length - 1).ToArray());
		string name = parts[parts.Length - 1];
		MethodInfo method = target.GetType().GetMethods(Members)
			.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
		if (method == null)
			throw new MissingMethodException(target.GetType().Name + "." + name + " with " + args.Length + " argument(s)");
		object[] values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		object result = null;
		Engine.Run(() => result = method.Invoke(method.IsStatic ? null : target, values));
		if (result is IEnumerator routine && target is MonoBehaviour mb)
			Engine.Run(() => mb.StartCoroutine(routine));
	}

	static object Parse(string text, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, text);
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Type.member.member...: from Type's static member of that name, else from its live component.</summary>
	static object Resolve(string[] parts)
	{
		string[] typeAt = parts[0].Split('@');
		Type type = typeof(UIRoot).Assembly.GetTypes().Concat(typeof(Component).Assembly.GetTypes())
			.FirstOrDefault(t => t.FullName == typeAt[0] || t.Name == typeAt[0]) ?? throw new ArgumentException("no type " + typeAt[0]);
		object value;
		int start = 1;
		MemberInfo staticMember = parts.Length > 1 && typeAt.Length == 1 ? type.GetMember(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).FirstOrDefault() : null;
		if (staticMember != null)
		{
			value = Get(null, staticMember);
			start = 2;
		}
		else
		{
			value = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && (typeAt.Length == 1 || c.gameObject.name == typeAt[1]))
				?? throw new ArgumentException("no live " + parts[0]);
		}
		for (int i = start; i < parts.Length; i++)
		{
			if (value == null)
				throw new NullReferenceException(string.Join(".", parts.Take(i)) + " is null");
			if (value is IList list && int.TryParse(parts[i], out int index))
			{
				value = list[index];
				continue;
			}
			MemberInfo member = value.GetType().GetMember(parts[i], Members).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo)
				?? throw new MissingMemberException(value.GetType().Name, parts[i]);
			value = Get(value, member);
		}
		return value;
	}

	static object Get(object target, MemberInfo member)
	{
		return member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
	}

	static string Show(object value)
	{
		if (value is string s)
			return s;
		if (value is UnityEngine.Object o && !o)
			return "null";
		if (value is IEnumerable items && !(value is UnityEngine.Object))
			return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
		if (value is IFormattable f)
			return f.ToString(null, CultureInfo.InvariantCulture);
		return value == null ? "null" : value.ToString();
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
