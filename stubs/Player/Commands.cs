// Stands in for the Unity player and the game's scenes: typed commands become input and frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	class Bad : Exception { }

	public static bool Run(string line)
	{
		var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		try {
			switch (a[0]) {
			case "quit": return false;
			case "wait": Frames(Num(a, 1)); break;
			case "press":
				var k = Key(a);
				Engine.SetKey(k, true);
				Frames(Num(a, 2));
				Engine.SetKey(k, false);
				Engine.Frame();
				break;
			case "hold": Engine.SetKey(Key(a), true); break;
			case "release": Engine.SetKey(Key(a), false); break;
			case "axis":
				if (a.Length < 3 || !F(a[2], out var v)) throw new Bad();
				Engine.SetAxis(a[1], v);
				break;
			case "click": case "rclick":
				int b = a[0] == "click" ? 0 : 1;
				Engine.MousePosition = Pos(a, out _);
				Engine.SetMouseButton(b, true);
				Engine.Frame();
				Engine.SetMouseButton(b, false);
				Engine.Frame();
				break;
			case "touch":
				Engine.SetTouches(Pos(a, out int ni));
				Frames(Num(a, ni));
				Engine.SetTouches();
				Engine.Frame();
				break;
			case "dump": Dump(); break;
			default: throw new Bad();
			}
		}
		catch (Bad) {
			Engine.Out.WriteLine("unknown command or bad argument: " + line.Trim());
		}
		return true;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) { Engine.Frame(); }
	}

	static int Num(string[] a, int i)
	{
		if (i >= a.Length) return 1;
		if (!int.TryParse(a[i], out int n) || n < 0) throw new Bad();
		return n;
	}

	static KeyCode Key(string[] a)
	{
		if (a.Length < 2 || !Enum.TryParse(a[1], out KeyCode k) || !Enum.IsDefined(k)) throw new Bad();
		return k;
	}

	static bool F(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	// 名前のオブジェクトの画面位置か、画素の X Y
	static Vector3 Pos(string[] a, out int next)
	{
		if (a.Length > 2 && F(a[1], out var x) && F(a[2], out var y)) {
			next = 3;
			return new Vector3(x, y, 0f);
		}
		var go = a.Length > 1 ? Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == a[1]) : null;
		if (go == null) throw new Bad();
		next = 2;
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	// 文字は T_ で始まる名前のものだけが持つ (GetComponent は足りない部品を足すので)
	static void Dump()
	{
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy)) {
			var p = go.transform.position;
			var r = go.GetComponent<Renderer>();
			var sr = r as SpriteRenderer;
			Engine.Out.WriteLine(go.name
				+ (go.name.StartsWith("T_") ? " text=\"" + go.GetComponent<Text>().text.Replace("\n", "\\n") + "\"" : "")
				+ (sr != null ? " sprite=" + (sr.sprite != null ? sr.sprite.name : "-") : "")
				+ (sr != null && (sr.size.x != 0 || sr.size.y != 0) ? string.Format(CultureInfo.InvariantCulture, " size=({0:0.##},{1:0.##})", sr.size.x, sr.size.y) : "")
				+ (r != null ? " enabled=" + r.enabled : "")
				+ string.Format(CultureInfo.InvariantCulture, " pos=({0:0.##},{1:0.##},{2:0.##})", p.x, p.y, p.z));
		}
	}
}
