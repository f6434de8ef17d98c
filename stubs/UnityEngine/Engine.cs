// Engine stand-in (not Unity): the runner: frames (Start, Update, coroutines, deferred Destroy), messages by name and typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Frame adds this fixed step to Time.time and Time.deltaTime, unlike Unity, whose
		/// frame time follows the real clock; at 0.05, Run(1) gives 20 frames.
		/// </summary>
		public static float frameStep = 0.05f;
		public static event Action<TextWriter> OnShow;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> pending = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frameCount;
		static double clock;

		public static void Frame()
		{
			frameCount++;
			clock += frameStep;
			Time.time = (float)clock;
			Time.deltaTime = frameStep;
			for (bool started = true; started;)
			{
				started = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && b.awoken && Live(b))
					{
						b.started = started = true;
						Send(b, "Start", null);
					}
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) Send(b, "Update", null);
			// Coroutines waiting for WaitForEndOfFrame resume right after the other coroutines
			// within this same call, whereas Unity resumes them after the frame is rendered.
			Resume(false);
			Resume(true);
			while (pending.Count > 0)
			{
				Object[] list = pending.ToArray();
				pending.Clear();
				foreach (Object o in list) Object.DestroyImmediate(o);
			}
			routines.RemoveAll(c => c.done);
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameStep - 1e-4));
			for (int i = 0; i < frames; i++) Frame();
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in ActiveObjects())
				if (go.name == name) return go;
			return null;
		}

		public static string Execute(string line)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) return "";
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(words[0].Length).Trim();
			float seconds;
			switch (words[0])
			{
				case "click":
					return Refusal("click", rest) ?? Click(rest, 0);
				case "hold":
					if (words.Length < 3 || !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) break;
					string name = rest.Substring(0, rest.LastIndexOf(' ')).Trim();
					return Refusal("hold", name) ?? Click(name, seconds);
				case "wait":
					if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) break;
					Run(seconds);
					return "";
				case "pick":
					if (words.Length < 3) break;
					string refusal = Refusal("pick", words[1]);
					if (refusal != null) return refusal;
					UIPopupList popup = Find(words[1]).GetComponent<UIPopupList>();
					if (popup == null) return "cannot pick " + words[1] + ": not a popup list";
					popup.value = rest.Substring(words[1].Length).Trim();
					Frame();
					return "";
				case "show":
					if (words.Length != 1) break;
					StringWriter output = new StringWriter { NewLine = "\n" };
					foreach (GameObject go in ActiveObjects())
						foreach (Component c in go.components)
							if (c is UILabel label && label.enabled)
								output.WriteLine(go.name + ": " + (label.text ?? "").Replace("\n", "\\n"));
					OnShow?.Invoke(output);
					return output.ToString().TrimEnd('\n');
			}
			return "unknown command: " + line;
		}

		public static void RunCommands(TextReader input, TextWriter output)
		{
			for (string line = input.ReadLine(); line != null; line = input.ReadLine())
			{
				string result = Execute(line);
				if (result != "") output.WriteLine(result);
			}
			PlayerPrefs.Save();
		}

		// For tests that build a fresh scene; the old scene's OnShow handlers go with it.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.DestroyImmediate(go);
			OnShow = null;
			objects.Clear();
			routines.Clear();
			pending.Clear();
			clock = 0;
			Time.time = 0;
		}

		static string Refusal(string verb, string name)
		{
			GameObject go = Find(name);
			if (go == null) return "cannot " + verb + " " + name + ": not active";
			Collider collider = go.GetComponent<Collider>();
			if (collider != null && !collider.enabled) return "cannot " + verb + " " + name + ": disabled";
			return null;
		}

		// A press as NGUI delivers it; held for the given time when it is above 0.
		static string Click(string name, float holdSeconds)
		{
			GameObject go = Find(name);
			// The press goes straight to the named object as messages, with no camera raycast such
			// as NGUI's UICamera performs.
			go.SendMessage("OnPress", true);
			if (holdSeconds > 0) Run(holdSeconds);
			go.SendMessage("OnPress", false);
			go.SendMessage("OnClick");
			Frame();
			return "";
		}

		// Active objects depth first, roots in creation order.
		static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) AddActive(go.transform, list);
			return list;
		}

		static void AddActive(Transform t, List<GameObject> list)
		{
			if (!t.gameObject.activeSelf) return;
			list.Add(t.gameObject);
			foreach (Transform child in t.children) AddActive(child, list);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		// A behaviour handed to Destroy gets no further Start or Update, though it goes only at the frame's end.
		static bool Live(MonoBehaviour b) => !b.destroyed && !pending.Contains(b) && b.enabled && b.gameObject.activeInHierarchy;

		// Awake for every not yet awoken component of an active subtree, depth first in the order added.
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (!c.awoken && !c.destroyed)
				{
					c.awoken = true;
					Send(c, "Awake", null);
				}
			foreach (Transform child in go.transform.children.ToArray())
				AwakeTree(child.gameObject);
		}

		// A message: the first method of that name with 0 or 1 parameters on the class, then on its
		// base classes, private ones included. An exception is logged and the caller goes on, as in Unity.
		internal static object Send(Component target, string name, object arg)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
						{
							method = m;
							break;
						}
				methods[(type, name)] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		// Runs a coroutine up to its next yield.
		internal static void Step(Coroutine c)
		{
			c.frame = frameCount;
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			c.done = !more;
			c.waitFor = more ? c.routine.Current : null;
			if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		// Resumes the due coroutines: those waiting for the end of the frame, or the others.
		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (endOfFrame != (c.waitFor is WaitForEndOfFrame)) continue;
				if (!endOfFrame && c.frame == frameCount) continue;
				if (c.waitFor is WaitForSeconds && Time.time < c.resumeAt - 1e-4f) continue;
				if (c.waitFor is Coroutine inner && !inner.done) continue;
				Step(c);
			}
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in routines)
				if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}
	}
}
