// Stand-in for Unity's engine: the native side behind Object/GameObject/MonoBehaviour — object
// registry, lifecycle messages found by reflection, coroutine and Invoke scheduling, destruction,
// and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();     // creation order
		internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();    // attach order
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Object> s_PendingDestroys = new List<Object>();
		internal static int s_Suspend;   // > 0 while a scene is built or a copy is made: nothing wakes

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
			public int frame;
		}

		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const double TimeEpsilon = 1e-6;

		// ---- registry ----

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject g in s_Objects.ToArray())
				if (g.IsLive)
					yield return g;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject g in LiveObjects())
			{
				if (type.IsInstanceOfType(g))
					yield return g;
				foreach (Component c in g.m_Components.ToArray())
					if (type.IsInstanceOfType(c))
						yield return c;
			}
		}

		internal static List<Transform> Hierarchy(Transform root)
		{
			List<Transform> list = new List<Transform>();
			AddHierarchy(root, list);
			return list;
		}

		static void AddHierarchy(Transform t, List<Transform> list)
		{
			list.Add(t);
			foreach (Transform c in t.m_Children)
				AddHierarchy(c, list);
		}

		internal static Component AddComponent(GameObject go, Type type, bool addRequired)
		{
			if (!go)
			{
				Debug.LogError("AddComponent on a destroyed GameObject");
				return null;
			}
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent: " + type + " can't be added to " + go.name);
				return null;
			}
			if (addRequired)
				foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (go.GetComponent(rc.m_Type0) == null)
						AddComponent(go, rc.m_Type0, true);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is Behaviour b)
			{
				s_Behaviours.Add(b);
				RefreshBehaviour(b);
			}
			return c;
		}

		// ---- lifecycle ----

		// Brings every behaviour under go in line with its active state: Awake once when first live,
		// OnEnable/OnDisable as it becomes (in)active; a deactivated object's coroutines stop.
		internal static void Refresh(GameObject go)
		{
			if (s_Suspend > 0 || go.m_Destroyed)
				return;
			foreach (Transform t in Hierarchy(go.transform))
				foreach (Component c in t.m_GameObject.m_Components.ToArray())
					if (c is Behaviour b)
						RefreshBehaviour(b);
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (s_Suspend > 0 || b.m_Destroyed)
				return;
			GameObject go = b.m_GameObject;
			bool live = go.IsLive;
			if (live && !b.m_Awoken)
			{
				b.m_Awoken = true;
				Call(b, "Awake", null);
				if (b.m_Destroyed)
					return;
				live = go.IsLive;
			}
			bool want = live && b.m_Enabled;
			if (want && !b.m_EnableCalled)
			{
				b.m_EnableCalled = true;
				b.EngineEnable();
				Call(b, "OnEnable", null);
			}
			else if (!want)
				SendDisable(b);
			if (!live && b is MonoBehaviour mb)
				mb.StopAllCoroutines();
		}

		// OnDisable, once after an OnEnable.
		static void SendDisable(Behaviour b)
		{
			if (!b.m_EnableCalled)
				return;
			b.m_EnableCalled = false;
			Call(b, "OnDisable", null);
			b.EngineDisable();
		}

		struct Method
		{
			public MethodInfo info;
			public Type parameter;   // null: no parameter
		}

		static readonly Dictionary<(Type, string), Method[]> s_Methods = new Dictionary<(Type, string), Method[]>();

		// Methods of that name with 0 or 1 parameters, most derived class first, any visibility.
		static Method[] Methods(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out Method[] found))
				return found;
			List<Method> list = new List<Method>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(AllInstance))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && ps.Length <= 1 && !m.IsAbstract)
						list.Add(new Method { info = m, parameter = ps.Length == 1 ? ps[0].ParameterType : null });
				}
			found = list.ToArray();
			s_Methods[(type, name)] = found;
			return found;
		}

		// The method a message with that argument reaches: one taking the argument, else one without.
		static Method? Find(Type type, string name, object arg)
		{
			Method? zero = null, one = null;
			foreach (Method m in Methods(type, name))
			{
				if (m.parameter == null)
					zero = zero ?? m;
				else if (one == null && (arg == null ? !m.parameter.IsValueType || Nullable.GetUnderlyingType(m.parameter) != null : m.parameter.IsInstanceOfType(arg)))
					one = m;
			}
			return arg != null ? one ?? zero : zero ?? one;
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			Method? m = Find(type, name, arg);
			return m.HasValue ? m.Value.info : null;
		}

		// Calls a message on one component; returns whether it had such a method.
		internal static bool Call(Component c, string name, object arg)
		{
			Method? m = Find(c.GetType(), name, arg);
			if (!m.HasValue)
				return false;
			try
			{
				m.Value.info.Invoke(c, m.Value.parameter != null ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed)
					received |= Call(c, name, arg);
			return received;
		}

		// ---- coroutines ----

		internal static void AddCoroutine(Coroutine c) { s_Coroutines.Add(c); }

		// Runs the routine until it waits on something (or ends). Anything else yielded (null) waits
		// for the next frame.
		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (c.m_Done)
				return;
			if (!more)
			{
				Stop(c);
				return;
			}
			object y = c.m_Routine.Current;
			c.m_YieldFrame = Time.frameCount;
			c.m_ResumeTime = -1;
			c.m_EndOfFrame = false;
			c.m_FixedUpdate = false;
			c.m_WaitOperation = null;
			if (y is WaitForSeconds w)
				c.m_ResumeTime = Time.s_Time + w.m_Seconds;
			else if (y is WaitForEndOfFrame)
				c.m_EndOfFrame = true;
			else if (y is WaitForFixedUpdate)
				c.m_FixedUpdate = true;
			else if (y is AsyncOperation op)
				c.m_WaitOperation = op;
		}

		internal static void Stop(Coroutine c)
		{
			c.m_Done = true;
			c.m_Owner.m_Coroutines.Remove(c);
			s_Coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			if (c.m_Done || c.m_EndOfFrame || c.m_FixedUpdate || Time.frameCount <= c.m_YieldFrame)
				return false;
			if (c.m_WaitOperation != null && !c.m_WaitOperation.isDone)
				return false;
			return c.m_ResumeTime < 0 || Time.s_Time + TimeEpsilon >= c.m_ResumeTime;
		}

		internal static void TickCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (Ready(c))
					Step(c);
		}

		internal static void EndOfFrame() { Resume(c => c.m_EndOfFrame); }

		// Fixed steps of Time.fixedDeltaTime each, as many as the game time passed this frame holds;
		// each resumes the routines waiting on WaitForFixedUpdate.
		internal static void FixedSteps()
		{
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + TimeEpsilon)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Resume(c => c.m_FixedUpdate);
			}
		}

		// Steps the routines waiting on that point once each (Step clears what they waited on);
		// one that starts waiting on it again meanwhile waits for the next time.
		static void Resume(Predicate<Coroutine> waiting)
		{
			foreach (Coroutine c in s_Coroutines.FindAll(waiting))
				if (!c.m_Done && waiting(c))
					Step(c);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			if (FindMethod(owner.GetType(), method, null) == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			s_Invokes.Add(new Invocation { owner = owner, method = method, time = Time.s_Time + time, frame = Time.frameCount });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static void TickInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(i) || Time.frameCount <= i.frame || Time.s_Time + TimeEpsilon < i.time)
					continue;
				s_Invokes.Remove(i);
				if (!i.owner.m_Destroyed)
					Call(i.owner, i.method, null);
			}
		}

		// ---- destruction ----

		// Destroyed at the end of the frame.
		internal static void Destroy(Object obj)
		{
			if (!obj)
				return;
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
				return;
			}
			if (!s_PendingDestroys.Contains(obj))
				s_PendingDestroys.Add(obj);
		}

		internal static void DestroyPending()
		{
			while (s_PendingDestroys.Count > 0)
			{
				Object o = s_PendingDestroys[0];
				s_PendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
				DestroyGameObject(go);
			else if (obj is Component c)
				DestroyComponent(c);
			else
				obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<Transform> all = Hierarchy(go.transform);
			foreach (Transform t in all)
				t.m_GameObject.m_Dying = true;
			foreach (Transform t in all)
				foreach (Component c in t.m_GameObject.m_Components.ToArray())
					if (c is Behaviour b)
						Disable(b);
			foreach (Transform t in all)
			{
				t.m_GameObject.m_Destroyed = true;
				foreach (Component c in t.m_GameObject.m_Components)
					c.m_Destroyed = true;
			}
			if (go.transform.m_Parent != null)
				go.transform.m_Parent.m_Children.Remove(go.transform);
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
				Disable(b);
			c.m_GameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
		}

		static void Disable(Behaviour b)
		{
			SendDisable(b);
			if (b is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				CancelInvoke(mb, null);
			}
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component c)
				go = c.gameObject;
			if (!go)
				return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_DontDestroyOnLoad = true;
		}

		// Destroys everything and clears the schedules (Player.Reset).
		internal static void Clear()
		{
			foreach (GameObject g in s_Objects.ToArray())
				if (g.transform.parent == null)
					DestroyNow(g);
			s_PendingDestroys.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Suspend = 0;
		}

		// ---- Instantiate ----

		static readonly object Skip = new object();

		// Copies a GameObject and everything under it, as a scene root.
		internal static GameObject Instantiate(GameObject source, Vector3? position, Quaternion? rotation)
		{
			if (!source)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			s_Suspend++;
			try
			{
				List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
				copy = CloneTree(source, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs)
				{
					if (p.Key is Behaviour sb)
						((Behaviour)p.Value).m_Enabled = sb.m_Enabled;
					CopyFields(p.Key, p.Value, map, 0);
				}
				copy.name = source.name + "(Clone)";
				if (position.HasValue)
					copy.transform.position = position.Value;
				if (rotation.HasValue)
					copy.transform.rotation = rotation.Value;
			}
			finally
			{
				s_Suspend--;
			}
			Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name);
			g.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, gt = g.transform;
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			map[src] = g;
			map[st] = gt;
			foreach (Component c in src.m_Components)
				if (!(c is Transform))
				{
					Component n = AddComponent(g, c.GetType(), false);
					map[c] = n;
					pairs.Add(new KeyValuePair<Component, Component>(c, n));
				}
			foreach (Transform child in st.m_Children)
			{
				Transform ct = CloneTree(child.m_GameObject, map, pairs).transform;
				ct.m_Parent = gt;
				gt.m_Children.Add(ct);
			}
			return g;
		}

		// Copies what Unity serializes: public and [SerializeField] fields, not readonly/[NonSerialized].
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					object v = CopyValue(f.GetValue(src), map, depth);
					if (v != Skip)
						f.SetValue(dst, v);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			Type t = v.GetType();
			if (v is Object o)
				return map.TryGetValue(o, out object m) ? m : o;
			if (v is Delegate d)
				return RemapDelegate(d, map);
			if (t.IsValueType || v is string)
				return v;
			if (depth > 10)
				return Skip;
			if (v is Array a)
			{
				if (a.Rank != 1)
					return Skip;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					if (e != Skip)
						n.SetValue(e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object c = CopyValue(e, map, depth + 1);
					n.Add(c == Skip ? null : c);
				}
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract)
			{
				object n = NewObject(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return Skip;
		}

		static object NewObject(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		// A delegate set up on the original (e.g. an Animator clip's call) calls the copy's objects:
		// a target inside the copied hierarchy becomes its copy.
		static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate one in d.GetInvocationList())
			{
				object target;
				if (one.Target != null && map.TryGetValue(one.Target, out target))
					result = Delegate.Combine(result, Delegate.CreateDelegate(one.GetType(), target, one.Method));
				else
					result = Delegate.Combine(result, one);
			}
			return result;
		}
	}
}
