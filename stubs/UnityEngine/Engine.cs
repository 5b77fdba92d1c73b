// Stands in for the engine's frame loop and scene loading, which the Player drives through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's frame loop. The Player registers each scene's builder with AddScene, loads the
	/// first scene with Application.LoadLevel, feeds input and calls Frame() once per frame.
	/// Each frame, in the engine's order: Awake (for objects that became active) and Start (once,
	/// before the first Update), Update, coroutine steps, LateUpdate, OnPreRender, OnPostRender,
	/// OnGUI; then objects destroyed during the frame go, and a level asked for is loaded.
	/// Only parameterless message methods are called (OnLevelWasLoaded takes the level index).
	/// </summary>
	public static class Engine
	{
		/// <summary>Length of every frame in seconds (Time.deltaTime).</summary>
		public const float FrameTime = 1f / 30f;

		private static readonly List<string> sceneNames = new List<string>();

		private static readonly List<Action> sceneBuilders = new List<Action>();

		private static readonly List<GameObject> objects = new List<GameObject>();

		private static readonly List<Coroutine> coroutines = new List<Coroutine>();

		private static readonly List<Object> destroyQueue = new List<Object>();

		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		private static string levelToLoad;

		private static bool inFrame;

		internal static int frameCount;

		internal static int levelLoadFrame;

		/// <summary>File PlayerPrefs are kept in.</summary>
		public static string PlayerPrefsPath { get; set; } = "PlayerPrefs.json";

		/// <summary>Application.persistentDataPath.</summary>
		public static string PersistentDataPath { get; set; } = Environment.CurrentDirectory;

		/// <summary>Application.platform.</summary>
		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>SystemInfo.deviceUniqueIdentifier.</summary>
		public static string DeviceUniqueIdentifier { get; set; } = "0000000000000000000000000000000000000000";

		/// <summary>Application.internetReachability; NotReachable makes a run offline.</summary>
		public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The last exception a message method or coroutine threw (it was printed and the frame went on).</summary>
		public static Exception LastException { get; private set; }

		/// <summary>
		/// Starts over, for another run in the same process: drops every object, coroutine, scene
		/// and level asked for, sets frame and time to zero, clears input and QuitRequested, reseeds
		/// Random and forgets PlayerPrefs held in memory (read again from PlayerPrefsPath). The
		/// settings above and the screen size stay.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			levelToLoad = null;
			inFrame = false;
			frameCount = 0;
			levelLoadFrame = 0;
			QuitRequested = false;
			LastException = null;
			Application.s_loadedLevelName = null;
			Input.Reset();
			Random.Reset();
			PlayerPrefs.Reset();
		}

		/// <summary>Adds a scene: Application.LoadLevel(name) destroys the old scene's objects and calls build. Levels are numbered in the order added.</summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		/// <summary>
		/// Takes a root object out of the scene, as a prefab asset to Instantiate: it and its
		/// children are not found, sent no messages and kept on level loads. Call it before adding
		/// scripts (and parent children to it before adding theirs), or they get Awake as scene objects.
		/// </summary>
		public static GameObject MakePrefab(GameObject root)
		{
			root.m_prefab = true;
			return root;
		}

		/// <summary>Screen.width, Screen.height and Screen.dpi.</summary>
		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.s_width = width;
			Screen.s_height = height;
			Screen.s_dpi = dpi;
		}

		/// <summary>A finger (and the mouse) goes down at x, y (pixels, origin bottom left); the next frame shows touch phase Began.</summary>
		public static void PointerDown(float x, float y)
		{
			Input.PointerDown(x, y);
		}

		public static void PointerMove(float x, float y)
		{
			Input.PointerMove(x, y);
		}

		/// <summary>The finger goes up: the next frame after Began shows phase Ended, then no touch.</summary>
		public static void PointerUp(float x, float y)
		{
			Input.PointerUp(x, y);
		}

		/// <summary>The key is held from the next frame on; GetKeyDown is true in that frame only. Input stays as the last frame saw it until the next Frame().</summary>
		public static void KeyDown(KeyCode key)
		{
			Input.KeyDown(key);
		}

		/// <summary>The key is up from the next frame on (a key fed down since the last frame is still held for that one frame).</summary>
		public static void KeyUp(KeyCode key)
		{
			Input.KeyUp(key);
		}

		/// <summary>Runs one frame of FrameTime seconds.</summary>
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				Awake(behaviour);
				if (!behaviour.m_started && Runs(behaviour))
				{
					behaviour.m_started = true;
					Send(behaviour, "Start");
				}
			}
			SendToStarted("Update");
			StepCoroutines();
			SendToStarted("LateUpdate");
			SendToStarted("OnPreRender");
			SendToStarted("OnPostRender");
			SendToStarted("OnGUI");
			inFrame = false;
			DestroyQueued();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				LoadNow(name);
			}
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>Scene objects, in the order they were made.</summary>
		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.m_destroyed && InScene(go))
				{
					yield return go;
				}
			}
		}

		private static bool InScene(GameObject go)
		{
			return !go.transform.Root().gameObject.m_prefab;
		}

		/// <summary>Sends Awake to the scripts of an object (and its children) that is in the scene and active.</summary>
		internal static void ActivateNew(GameObject go)
		{
			if (!InScene(go) || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.m_components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
				{
					Awake(behaviour);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				ActivateNew(child.gameObject);
			}
		}

		private static void Awake(MonoBehaviour behaviour)
		{
			if (!behaviour.m_awoken && Runs(behaviour))
			{
				behaviour.m_awoken = true;
				Send(behaviour, "Awake");
			}
		}

		private static bool Runs(MonoBehaviour behaviour)
		{
			return !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component component in go.m_components)
					{
						if (component is MonoBehaviour)
						{
							found.Add((MonoBehaviour)component);
						}
					}
				}
			}
			return found;
		}

		private static void SendToStarted(string message)
		{
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				if (behaviour.m_started && Runs(behaviour))
				{
					Send(behaviour, message);
				}
			}
		}

		private static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			Type[] parameters = Array.ConvertAll(args, a => a.GetType());
			string key = behaviour.GetType().FullName + ":" + message + ":" + parameters.Length;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				}
				messages[key] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		/// <summary>Prints an exception the way the engine's log does and goes on.</summary>
		internal static void Report(Exception e)
		{
			LastException = e;
			Console.WriteLine(e.ToString());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			Step(coroutine);
			if (!coroutine.m_done)
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		/// <summary>Runs the coroutine to its next wait; a yielded IEnumerator runs nested first.</summary>
		private static void Step(Coroutine coroutine)
		{
			while (coroutine.m_stack.Count > 0)
			{
				IEnumerator top = coroutine.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					break;
				}
				if (!more)
				{
					coroutine.m_stack.Pop();
					continue;
				}
				IEnumerator nested = top.Current as IEnumerator;
				if (nested != null)
				{
					coroutine.m_stack.Push(nested);
					continue;
				}
				coroutine.m_wait = top.Current;
				coroutine.m_frame = frameCount;
				WaitForSeconds seconds = top.Current as WaitForSeconds;
				if (seconds != null)
				{
					coroutine.m_resumeTime = Time.time + seconds.m_seconds;
				}
				return;
			}
			coroutine.m_done = true;
		}

		/// <summary>null (or anything else) waits one frame, WaitForSeconds until Time.time reaches it, WWW until done, a Coroutine until it ends.</summary>
		private static bool Ready(Coroutine coroutine)
		{
			if (coroutine.m_frame >= frameCount)
			{
				return false;
			}
			object wait = coroutine.m_wait;
			if (wait is WaitForSeconds)
			{
				return Time.time >= coroutine.m_resumeTime;
			}
			if (wait is WWW)
			{
				return ((WWW)wait).isDone;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).m_done;
			}
			return true;
		}

		/// <summary>A coroutine stops when its script is destroyed or its object made inactive.</summary>
		private static void StepCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				MonoBehaviour owner = coroutine.m_owner;
				if (owner.m_destroyed || (owner.gameObject != null && !owner.gameObject.activeInHierarchy))
				{
					coroutine.m_done = true;
				}
				else if (Ready(coroutine))
				{
					Step(coroutine);
				}
			}
			coroutines.RemoveAll(c => c.m_done);
		}

		internal static void Destroy(Object obj)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			if (inFrame)
			{
				destroyQueue.Add(obj);
			}
			else
			{
				DestroyNow(obj);
				objects.RemoveAll(go => go.m_destroyed);
			}
		}

		private static void DestroyQueued()
		{
			foreach (Object obj in destroyQueue)
			{
				DestroyNow(obj);
			}
			destroyQueue.Clear();
			objects.RemoveAll(go => go.m_destroyed);
		}

		private static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.m_components)
				{
					c.m_destroyed = true;
				}
				Transform parent = go.transform.m_parent;
				if (parent != null)
				{
					parent.m_children.Remove(go.transform);
				}
			}
			else if (component != null && component.gameObject != null && !(component is Transform))
			{
				component.gameObject.m_components.Remove(component);
			}
			obj.m_destroyed = true;
		}

		internal static void LoadLevel(string name)
		{
			if (sceneNames.IndexOf(name) < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			}
			else if (inFrame)
			{
				levelToLoad = name;
			}
			else
			{
				LoadNow(name);
			}
		}

		/// <summary>Destroys the scene's root objects but those kept by DontDestroyOnLoad, builds the new scene and sends OnLevelWasLoaded (not for the first scene).</summary>
		private static void LoadNow(string name)
		{
			int level = sceneNames.IndexOf(name);
			bool first = Application.s_loadedLevelName == null;
			DestroyQueued();
			foreach (GameObject go in LiveObjects())
			{
				if (go.transform.m_parent == null && !go.m_keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			objects.RemoveAll(go => go.m_destroyed);
			Application.s_loadedLevelName = name;
			levelLoadFrame = frameCount;
			sceneBuilders[level]();
			if (!first)
			{
				foreach (MonoBehaviour behaviour in ActiveBehaviours())
				{
					Send(behaviour, "OnLevelWasLoaded", level);
				}
			}
		}
	}
}
