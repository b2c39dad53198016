// The typed commands of the start: each one acts on the running scene and returns what to print.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public static string Run(string line)
	{
		string[] w = (line ?? "").Trim().Split(' ', 2, System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "screen": return Screen();
			case "click": return Click(arg);
			case "type": return Type(arg);
			case "wait":
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) return "usage: wait SECONDS";
				Engine.Run(s);
				return $"waited {arg} s";
			case "key":
				if (!System.Enum.TryParse(arg, true, out KeyCode k)) return $"no key {arg}";
				Engine.HoldKey(k);
				Engine.Frame();
				return $"key {k}";
			case "pause": Engine.Pause(true); return "paused";
			case "resume": Engine.Pause(false); Engine.Frame(); return "resumed";
			case "quit": Engine.Quit(); return "quit";
			default: return $"unknown command {w[0]} (screen, click PATH [N], type PATH TEXT, wait SECONDS, key NAME, pause, resume, quit)";
		}
	}

	// Names from the root down, joined by '/'.
	public static string PathOf(Transform t)
	{
		string p = t.name;
		for (Transform u = t.parent; u != null; u = u.parent) p = u.name + "/" + p;
		return p;
	}

	static bool EndsWith(Transform t, string path)
	{
		string p = PathOf(t);
		return p == path || p.EndsWith("/" + path);
	}

	static IEnumerable<T> All<T>() where T : Component =>
		Engine.Roots.ToList().SelectMany(r => r.GetComponentsInChildren<T>(true));

	// The visible texts of the top bar, the open panel (or the start screen while it shows), any open
	// message box and the warning, and the enemy's HP.
	static string Screen()
	{
		var sb = new StringBuilder();
		UIManager ui = Scene.UIMgr;
		var parts = new List<GameObject> { ui.UpperObj };
		if (Scene.StartScreen.activeInHierarchy) parts.Add(Scene.StartScreen);
		else parts.Add(ui.Panels[(int)ui.CurrentPanel]);
		parts.Add(Scene.MsgBox);
		parts.Add(Scene.DeadMsg);
		parts.Add(Scene.PopUp);
		foreach (GameObject part in parts) Texts(sb, part.transform, part.transform.parent);
		foreach (EnemyController e in All<EnemyController>())
			if (e.gameObject.activeInHierarchy) Texts(sb, e.UIInfo.transform, e.transform.parent);
		return sb.ToString().TrimEnd('\n');
	}

	static void Texts(StringBuilder sb, Transform part, Transform above)
	{
		if (!part.gameObject.activeInHierarchy) return;
		string cut = above == null ? "" : PathOf(above) + "/";
		foreach (Text t in part.GetComponentsInChildren<Text>(false))
			if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
				sb.Append(PathOf(t.transform).Substring(cut.Length)).Append(": ").Append(t.text.Replace("\n", " | ")).Append('\n');
	}

	// The N-th visible, interactable button (or pointer-handling object) whose path ends with PATH.
	static string Click(string arg)
	{
		string[] a = arg.Split(' ');
		int n = 1;
		string path = arg;
		if (a.Length > 1 && int.TryParse(a[^1], out int m)) { n = m; path = string.Join(" ", a, 0, a.Length - 1); }
		if (path == "") return "usage: click PATH [N]";
		var hits = All<Transform>().Where(t => t.gameObject.activeInHierarchy && EndsWith(t, path) && !Covered(t)
			&& (t.GetComponent<Button>() is Button b ? b.interactable : Handlers(t).Any())).ToList();
		if (hits.Count < n || n < 1) return $"no button {path}";
		Transform hit = hits[n - 1];
		Button btn = hit.GetComponent<Button>();
		if (btn != null) btn.onClick.Invoke();
		var ped = new PointerEventData();
		foreach (MonoBehaviour h in Handlers(hit))
		{
			(h as IPointerDownHandler)?.OnPointerDown(ped);
			(h as IPointerUpHandler)?.OnPointerUp(ped);
		}
		Engine.Frame();
		return $"clicked {PathOf(hit)}";
	}

	// A row's lock image (OffImg), drawn over the row after the button, takes the touch first.
	static bool Covered(Transform t)
	{
		Transform p = t.parent;
		bool after = false;
		for (int i = 0; p != null && i < p.childCount; i++)
		{
			Transform c = p.GetChild(i);
			if (after && c.name == "OffImg" && c.gameObject.activeSelf) return true;
			after |= c == t;
		}
		return false;
	}

	static IEnumerable<MonoBehaviour> Handlers(Transform t) =>
		t.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.transform == t && (c is IPointerDownHandler || c is IPointerUpHandler));

	// Sets the text of the visible Text whose path ends with PATH.
	static string Type(string arg)
	{
		int sp = arg.IndexOf(' ');
		if (sp < 0) return "usage: type PATH TEXT";
		string path = arg.Substring(0, sp), text = arg.Substring(sp + 1);
		Text t = All<Text>().FirstOrDefault(x => x.gameObject.activeInHierarchy && EndsWith(x.transform, path));
		if (t == null) return $"no text {path}";
		t.text = text;
		Engine.Frame();
		return $"typed {PathOf(t.transform)}";
	}
}
