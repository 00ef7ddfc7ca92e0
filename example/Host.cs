// Does Unity's part between the player and the game: runs frames and turns typed commands into
// clicks (OnClick messages), the calls wired to buttons, key presses and waits.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using UnityEngine;

public class Host
{
	readonly TextWriter output;

	public Host(TextWriter output)
	{
		this.output = output;
	}

	public void Load(string scene)
	{
		Engine.LoadScene(scene);
		Frame();
	}

	// A frame of 0.1 s; after a level switch the new scene gets its first frame too.
	static void Frame(params KeyCode[] keys)
	{
		if (Engine.RunFrame(0.1f, keys)) Engine.RunFrame(0.1f);
	}

	public void Do(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : null;
		switch (parts[0])
		{
			case "click": Click(arg); break;
			case "call": Call(arg); break;
			case "key": Frame((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); return;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(arg) / 0.1f); i > 0; i--) Frame();
				return;
			case "show": output.Write(Show(arg)); break;
			case "": return;
			default: throw new ArgumentException("unknown command " + parts[0] + " (click, call, key, wait, show)");
		}
		Frame();
	}

	static bool Reads(GameObject g, string text)
	{
		UILabel label = g.GetComponent<UILabel>();
		return g.activeInHierarchy && label != null && label.text == text;
	}

	// OnClick to the first active object that has one, named TEXT or whose own or a child's label
	// reads TEXT.
	static void Click(string text)
	{
		GameObject target = Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy
			&& g.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
			&& (g.name == text || Reads(g, text) || g.transform.Cast<Transform>().Any(c => Reads(c.gameObject, text))));
		if (target == null) throw new ArgumentException("nothing to click reads " + text);
		target.SendMessage("OnClick");
	}

	// Type.Method [ARG]: a public method of a script in the scene, as a button wired to it calls it.
	static void Call(string arg)
	{
		string[] parts = arg.Split(new[] { ' ' }, 2);
		int dot = parts[0].LastIndexOf('.');
		string typeName = parts[0].Substring(0, dot);
		MonoBehaviour script = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == typeName);
		if (script == null) throw new ArgumentException("no " + typeName + " in the scene");
		MethodInfo method = script.GetType().GetMethod(parts[0].Substring(dot + 1));
		if (method == null) throw new ArgumentException("no public " + parts[0]);
		object[] args = method.GetParameters().Select(p => Convert.ChangeType(parts[1], p.ParameterType)).ToArray();
		try
		{
			IEnumerator routine = method.Invoke(script, args) as IEnumerator;
			if (routine != null) script.StartCoroutine(routine);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	// Every active object (under NAME) that shows something: label text, sprite name, the last
	// animation played; the objects holding them give the indentation.
	public string Show(string under = null)
	{
		StringBuilder screen = new StringBuilder();
		if (under == null)
		{
			foreach (Transform t in Engine.Roots) Print(t, 0, screen);
		}
		else
		{
			GameObject top = GameObject.Find(under);
			if (top == null) throw new ArgumentException("no active " + under);
			Print(top.transform, 0, screen);
		}
		return screen.ToString();
	}

	static void Print(Transform t, int depth, StringBuilder screen)
	{
		GameObject g = t.gameObject;
		if (!g.activeSelf) return;
		StringBuilder inner = new StringBuilder();
		foreach (Transform child in t) Print(child, depth + 1, inner);
		string shown = "";
		UILabel label = g.GetComponent<UILabel>();
		if (label != null && label.text != "") shown += " \"" + label.text.Replace("\n", " / ") + "\"";
		UISprite sprite = g.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName != "") shown += " [" + sprite.spriteName + "]";
		Animation animation = g.GetComponent<Animation>();
		if (animation != null && animation.playedClip != null) shown += " (" + animation.playedClip + ")";
		if (shown == "" && inner.Length == 0) return;
		screen.Append(' ', depth * 2).Append(g.name).Append(shown).AppendLine();
		screen.Append(inner);
	}
}
