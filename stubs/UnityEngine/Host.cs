// Stand-in for the Unity player: the scenes, the frame loop and the host API that example/ and the
// tests use, with Time, Input, Screen, Application, Debug and PlayerPrefs. A plain stand-in, not a
// rebuild of the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> later = new List<Action>();
		internal static bool building;
		static string pendingLoad;

		/// <summary>Where every log line goes; standard output by default.</summary>
		public static Action<string> Log = Console.WriteLine;

		/// <summary>The lines written since the last Reset.</summary>
		public static readonly List<string> Lines = new List<string>();

		/// <summary>Clips played, as "name@volume".</summary>
		public static readonly List<string> Played = new List<string>();

		/// <summary>Application.Quit was called.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Resets the stand-ins' own state (ads, sign-in, store caches).</summary>
		internal static event Action Resetting;

		internal static void Write(string line)
		{
			Lines.Add(line);
			Log(line);
		}

		internal static void Exception(Exception e)
		{
			Write("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		public static void Register(string scene, Action build)
		{
			builders[scene] = build;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			objects.Clear();
			destroys.Clear();
			later.Clear();
			pendingLoad = null;
			Time.Reset();
			Input.Clear();
			Screen.width = 800;
			Screen.height = 480;
			QuitRequested = false;
			Lines.Clear();
			Played.Clear();
			AudioListener.volume = 1;
			Physics.Clear();
			PlayerPrefs.Memory();
			if (Resetting != null)
				Resetting();
		}

		/// <summary>Everything but the DontDestroyOnLoad objects leaves; the scene is built and awoken.</summary>
		public static void Load(string scene)
		{
			if (!builders.ContainsKey(scene))
			{
				Debug.LogError("Level '" + scene + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep)
					DestroyNow(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = scene;
			Write("[scene] " + scene);
			building = true;
			try
			{
				builders[scene]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.live && go.transform.parent == null)
					Awaken(go);
			Destroys(float.NegativeInfinity);
		}

		internal static void RequestLoad(string scene)
		{
			pendingLoad = scene;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void Touch(int finger, float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
		{
			Input.queuedTouches.Add(new Touch { fingerId = finger, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase });
		}

		public static void Key(KeyCode key)
		{
			Input.queuedKeys.Add(key);
		}

		/// <summary>NGUI's OnClick on the active object of that name.</summary>
		public static bool Click(string name)
		{
			return Deliver(name, "OnClick", null);
		}

		/// <summary>NGUI's OnPress on the active object of that name.</summary>
		public static bool Press(string name, bool down)
		{
			return Deliver(name, "OnPress", down);
		}

		/// <summary>Moves the UISlider on the active object of that name.</summary>
		public static bool Slide(string name, float value)
		{
			GameObject go = GameObject.Find(name);
			if (go == null || go.GetComponent<UISlider>() == null)
				return false;
			go.GetComponent<UISlider>().sliderValue = value;
			return true;
		}

		static bool Deliver(string name, string message, object value)
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
				return false;
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		public static GameObject Prefab(GameObject root)
		{
			root.prefab = true;
			return root;
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += 1 / 30f)
				Frame();
		}

		/// <summary>One frame of dt seconds.</summary>
		public static void Frame(float dt = 1 / 30f)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			// FixedUpdate runs exactly once per frame here, with the frame's own dt, and not at
			// all while timeScale is 0; Unity runs it zero or more times per frame on its fixed
			// timestep.
			if (Time.timeScale > 0)
				foreach (MonoBehaviour b in all)
					if (b.started && Runs(b))
						Call(b, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b))
					Call(b, "Update");
			foreach (GameObject go in objects.ToArray())
				if (go.live && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
					{
						if (c is Animation && ((Animation)c).enabled)
							((Animation)c).Advance(Time.deltaTime);
						else if (c is Animator && ((Animator)c).enabled)
							((Animator)c).Advance(Time.deltaTime);
						else if (c is NavMeshAgent && ((NavMeshAgent)c).enabled)
							((NavMeshAgent)c).Move(Time.deltaTime);
					}
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b))
					Call(b, "LateUpdate");
			Destroys(Time.time);
			foreach (Action done in later.ToArray())
			{
				later.Remove(done);
				done();
			}
			Input.EndFrame();
			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				Load(scene);
			}
		}

		/// <summary>The destroys due by that time.</summary>
		static void Destroys(float time)
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= time)
				{
					destroys.Remove(d);
					if (d.Key is GameObject)
						DestroyNow((GameObject)d.Key);
					else if (!d.Key.destroyed)
					{
						d.Key.destroyed = true;
						((Component)d.Key).gameObject.components.Remove((Component)d.Key);
					}
				}
		}

		/// <summary>Runs the action at the end of this frame, or of the next one between frames.</summary>
		internal static void Later(Action action)
		{
			later.Add(action);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.live)
					foreach (Component c in go.components)
						if (c is MonoBehaviour)
							all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = Messages.Find(b.GetType(), method);
			if (m != null && m.GetParameters().Length == 0)
				Messages.Call(b, m, null);
		}

		/// <summary>Awake on every behaviour of an active object tree that has not had it.</summary>
		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Transform child in go.transform)
				Awaken(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float due)
		{
			if (obj != null)
				destroys.Add(new KeyValuePair<Object, float>(obj, due));
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.SetParentLocal(null);
			objects.Remove(go);
		}

		/// <summary>The active objects of the scene: each label's text and whether each sprite shows.</summary>
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in objects)
				if (go.live && go.activeInHierarchy)
				{
					sb.Append(go.name);
					UILabel label = go.GetComponent<UILabel>();
					UISprite sprite = go.GetComponent<UISprite>();
					if (label != null)
						sb.Append(label.enabled ? " \"" + label.text + "\"" : " (label hidden)");
					if (sprite != null)
						sb.Append(sprite.enabled ? " [shown]" : " [hidden]");
					sb.AppendLine();
				}
			return sb.ToString().TrimEnd();
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		internal static readonly List<Touch> queuedTouches = new List<Touch>();
		internal static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
		static Touch[] frameTouches = new Touch[0];
		static List<KeyCode> frameKeys = new List<KeyCode>();

		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && frameKeys.Contains(key);
		}

		/// <summary>
		/// Unlike Unity, where GetKey stays true on every frame while the key is held, this stub
		/// only reports a key on the frame it was queued, the same as GetKeyDown.
		/// </summary>
		public static bool GetKey(KeyCode key)
		{
			return GetKeyDown(key);
		}

		internal static void BeginFrame()
		{
			frameTouches = queuedTouches.ToArray();
			frameKeys = new List<KeyCode>(queuedKeys);
			queuedTouches.Clear();
			queuedKeys.Clear();
		}

		internal static void EndFrame()
		{
			frameTouches = new Touch[0];
			frameKeys.Clear();
		}

		internal static void Clear()
		{
			queuedTouches.Clear();
			queuedKeys.Clear();
			EndFrame();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These start at 800 by 480, and Reset restores those values, unless the host calls
		/// SetScreen; Unity reports the real display or window size instead.
		/// </summary>
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}

	public static class Application
	{
		/// <summary>
		/// Always false in this stub, while Unity returns true when the game runs inside the
		/// editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Happens at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.RequestLoad(name);
		}

		/// <summary>
		/// Unity ends the player here, but this stub only raises QuitRequested and writes a line,
		/// so frames keep running if the host keeps calling them.
		/// </summary>
		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Write("[quit]");
		}

		/// <summary>The browser stand-in: prints the address.</summary>
		public static void OpenURL(string url)
		{
			Host.Write("[browser] " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Write(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Host.Write("Error: " + message);
		}
	}

	/// <summary>Kept in a plain text file that the host names, in memory when it names none.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		public static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3)
					prefs[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		internal static void Memory()
		{
			file = null;
			prefs.Clear();
		}

		static void Save()
		{
			if (file == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in prefs)
				sb.Append(p.Key).Append('\t').Append(p.Value is int ? "int" : "float").Append('\t').Append(Format(p.Value)).Append('\n');
			File.WriteAllText(file, sb.ToString());
		}

		static string Format(object value)
		{
			return value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : ((int)value).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>The prefs as "key=value" lines.</summary>
		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in prefs)
				sb.Append(p.Key).Append('=').Append(Format(p.Value)).Append('\n');
			return sb.ToString().TrimEnd();
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		/// <summary>
		/// Each SetInt, SetFloat and DeleteAll call rewrites the whole file at once when a file is
		/// named. Unity keeps changes in memory until PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			Save();
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			prefs.Clear();
			Save();
		}
	}
}
