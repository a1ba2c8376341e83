// Stand-in for the engine's player loop: the one public entry the host drives (frames, scenes, scene data).
// It calls the scripts' messages (Awake, Start, FixedUpdate, Update, LateUpdate, OnRenderImage, OnDestroy) by name,
// runs Invoke and coroutines (resumed each frame) on its own clock, logs an exception in a script and goes on, as the engine does.
// When a component is added, serialized references still null get blank placeholders, and the values the host
// registered for that component type (what a scene or prefab would hold) are set before its Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public string method; public float due; }
		internal class Routine { public IEnumerator body; public float wakeAt; }

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<Type, List<Action<Component>>> sceneData = new Dictionary<Type, List<Action<Component>>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static float fixedClock;
		static int placeholderDepth;

		/// <summary>True once Application.Quit has been called.</summary>
		public static bool quitting;
		public static string loadedScene = "";

		/// <summary>The host registers how each scene is built.</summary>
		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		/// <summary>The host registers what a scene or prefab would give each component of type T.</summary>
		public static void RegisterSceneData<T>(Action<T> set) where T : Component
		{
			if (!sceneData.ContainsKey(typeof(T))) sceneData[typeof(T)] = new List<Action<Component>>();
			sceneData[typeof(T)].Add(c => set((T)c));
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and resets the clock and the input: a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear();
			behaviours.Clear();
			doomed.Clear();
			sceneBuilders.Clear();
			sceneData.Clear();
			pendingScene = null;
			quitting = false;
			loadedScene = "";
			fixedClock = 0;
			Time.Reset();
			Input.Reset();
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		/// <summary>Loads the named scene now: the current scene's objects go (except DontDestroyOnLoad ones), then its builder runs.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) DestroyNow(go);
			loadedScene = name;
			Action build;
			if (!sceneBuilders.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			Guard(build);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Runs one frame of dt seconds (real time; scaled by Time.timeScale).</summary>
		public static void Step(float dt)
		{
			Time.BeginFrame(dt);
			StartPending();
			float fixedDt = Time.fixedDeltaTime;
			fixedClock += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Unity caps the steps one long frame can run with its maximum delta time; no such cap
			// exists here, so a large dt runs every fixed step it covers.
			while (fixedClock >= fixedDt && fixedDt > 0)
			{
				fixedClock -= fixedDt;
				Time.deltaTime = fixedDt;
				Broadcast("FixedUpdate");
				foreach (Rigidbody body in Live<Rigidbody>()) body.Step(fixedDt);
			}
			Time.deltaTime = frameDelta;
			Broadcast("Update");
			RunInvokes();
			RunRoutines();
			Broadcast("LateUpdate");
			Render();
			EndFrame();
			Input.EndFrame();
		}

		/// <summary>Runs frames of dt seconds for the given time, stopping early when the application quits.</summary>
		public static void Run(float seconds, float dt)
		{
			for (float t = 0; t < seconds - 1e-4f && !quitting; t += dt) Step(dt);
		}

		static void StartPending()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				Call(b, "Start", null);
			}
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!Runs(b)) continue;
				if (!b.started) { b.started = true; Call(b, "Start", null); if (!Runs(b)) continue; }
				Call(b, message, null);
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				foreach (Invocation inv in b.invokes.ToArray())
				{
					if (b.destroyed || inv.due > Time.time || !b.invokes.Contains(inv)) continue;
					b.invokes.Remove(inv);
					if (b.gameObject.activeInHierarchy) Call(b, inv.method, null);
				}
			}
		}

		static void RunRoutines()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				foreach (Routine r in b.routines.ToArray())
					if (!b.destroyed && b.gameObject.activeInHierarchy && r.wakeAt <= Time.time) Advance(b, r);
		}

		internal static void Advance(MonoBehaviour b, Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { b.routines.Remove(r); return; }
			// What the routine yields is never read, so every yield, a WaitForSeconds included,
			// waits one frame; Unity waits for the yielded instruction.
			r.wakeAt = Time.time + 1e-6f;
		}

		static void Render()
		{
			foreach (Camera cam in Live<Camera>())
			{
				if (!cam.enabled || !cam.gameObject.activeInHierarchy) continue;
				foreach (MonoBehaviour b in cam.gameObject.GetComponents<MonoBehaviour>())
					if (Runs(b) && Method(b.GetType(), "OnRenderImage") != null)
						Call(b, "OnRenderImage", new object[] { new RenderTexture(Screen.width, Screen.height, 24), null });
			}
		}

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				// Objects due now are destroyed only after LateUpdate and Render; Unity finishes a
				// delayed Destroy after the Update loop and before rendering.
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in SceneObjects().ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && c is T) yield return (T)c;
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject root in roots.ToArray())
				foreach (Transform t in root.transform.SelfAndDescendants())
					if (!t.gameObject.destroyed) yield return t.gameObject;
		}

		internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		/// <summary>The root objects of the loaded scenes, for the host to look through.</summary>
		public static GameObject[] Roots() { return roots.Where(r => !r.destroyed).ToArray(); }

		// ---- components ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.components.Add(c);
			FillPlaceholders(c);
			ApplySceneData(c);
			FillPlaceholders(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				behaviours.Add(b);
				if (go.activeInHierarchy) Wake(b);
			}
			return c;
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void Activated(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour b in t.gameObject.GetComponents<MonoBehaviour>()) Wake(b);
		}

		static void ApplySceneData(Component c)
		{
			foreach (KeyValuePair<Type, List<Action<Component>>> entry in sceneData.ToArray())
				if (entry.Key.IsInstanceOfType(c))
					foreach (Action<Component> set in entry.Value.ToArray()) Guard(() => set(c));
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), false) || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void FillPlaceholders(Component c) { FillPlaceholders(c, c); }

		static void FillPlaceholders(object target, Component c)
		{
			if (placeholderDepth > 6) return;
			placeholderDepth++;
			try
			{
				foreach (FieldInfo f in Fields(target.GetType()))
				{
					if (!Serialized(f)) continue;
					object value = f.GetValue(target);
					Type ft = f.FieldType;
					if (ft == typeof(string)) { if (value == null) f.SetValue(target, ""); continue; }
					if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
					{
						Array array = (Array)value;
						if (array == null) { f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
						for (int i = 0; i < array.Length; i++)
							if (Object.Dead((Object)array.GetValue(i))) array.SetValue(Placeholder(c, ft.GetElementType(), f.Name + i), i);
						continue;
					}
					if (ft.IsArray) { if (value == null) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (value == null) f.SetValue(target, Activator.CreateInstance(ft)); continue; }
					if (typeof(Object).IsAssignableFrom(ft)) { if (Object.Dead((Object)value)) f.SetValue(target, Placeholder(c, ft, f.Name)); continue; }
					if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						// A serializable class field is made by the engine, and its references filled like the component's.
						if (value == null) f.SetValue(target, value = Activator.CreateInstance(ft));
						FillPlaceholders(value, c);
					}
				}
			}
			finally { placeholderDepth--; }
		}

		static Object Placeholder(Component owner, Type type, string name)
		{
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject child = new GameObject(name);
				child.isBlank = true;
				child.transform.SetParent(owner.transform, false);
				child.layer = owner.gameObject.layer;
				if (type == typeof(GameObject) || type == typeof(Object)) return child;
				if (type == typeof(Transform)) return child.transform;
				if (type.IsAbstract) return child.GetComponent(type);
				return child.AddComponent(type);
			}
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		// ---- messages ----

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 2).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a script's method by name, with 0, 1 or 2 arguments, logging what it throws.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return null;
			int n = m.GetParameters().Length;
			object[] args = n == 0 ? null : (n == 2 && arg is object[] ? (object[])arg : new object[] { arg });
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// ---- destroy and clone ----

		internal static void Destroy(Object o, float t)
		{
			if (!Object.Dead(o)) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o)) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToArray()) Kill(t.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			Component c = o as Component;
			if (c != null) { KillComponent(c); c.gameObject.components.Remove(c); return; }
			o.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			go.destroyed = true;
		}

		static void KillComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken) Call(b, "OnDestroy", null);
			c.destroyed = true;
			// No OnDisable is sent before OnDestroy, while Unity sends OnDisable first to an
			// enabled script that is being destroyed.
			if (b != null) { behaviours.Remove(b); b.invokes.Clear(); b.routines.Clear(); }
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Value is Component && !(pair.Value is Transform)) Remap((Component)pair.Value, map);
			foreach (Transform t in copy.transform.SelfAndDescendants())
				foreach (Component c in t.gameObject.components)
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (copy.activeInHierarchy) Activated(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.isBlank = source.isBlank || source.isAsset;
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneShallow();
				cc.gameObject = copy;
				MonoBehaviour b = cc as MonoBehaviour;
				if (b != null)
				{
					b.awoken = false;
					b.started = false;
					b.invokes = new List<Invocation>();
					b.routines = new List<Routine>();
				}
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				object value = f.GetValue(c);
				Object o = value as Object;
				if (o != null && map.ContainsKey(o)) { f.SetValue(c, map[o]); continue; }
				Array array = value as Array;
				if (array != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
				{
					Array fresh = (Array)array.Clone();
					for (int i = 0; i < fresh.Length; i++)
					{
						Object e = fresh.GetValue(i) as Object;
						if (e != null && map.ContainsKey(e)) fresh.SetValue(map[e], i);
					}
					f.SetValue(c, fresh);
				}
			}
		}
	}
}
