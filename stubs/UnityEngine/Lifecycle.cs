// Stand-in for the Unity engine: the object registry, Unity messages by name, and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the live objects (in creation order), sends Awake/Start/Update/OnGUI/OnDestroy as
	/// Unity does and destroys queued objects at the end of the frame.
	/// </summary>
	internal static class Lifecycle
	{
		internal static readonly List<GameObject> Live = new List<GameObject>();
		internal static int AssetDepth;
		internal static int DeferAwake;
		private static readonly List<Object> s_PendingDestroy = new List<Object>();
		private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static bool BuildingAssets { get { return AssetDepth > 0; } }

		internal static bool DestroyPending { get { return s_PendingDestroy.Count > 0; } }

		internal static void Register(GameObject go)
		{
			if (!go.m_IsAsset) Live.Add(go);
		}

		/// <summary>The live objects without a parent, in creation order.</summary>
		internal static List<GameObject> Roots
		{
			get { return Live.FindAll(go => ReferenceEquals(go.m_Transform.m_Parent, null)); }
		}

		#region Messages
		/// <summary>The parameterless method of that name, of any access, declared on the type or a base below MonoBehaviour.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (s_Methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			s_Methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls the message if the script declares it; an exception is logged, as Unity does.</summary>
		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = Find(mb.GetType(), message);
			if (m != null) Call(mb, m);
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m)
		{
			try
			{
				IEnumerator routine = m.Invoke(mb, null) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			Debug.LogError(e.ToString());
		}

		private static List<MonoBehaviour> Scripts(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.m_Components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed) list.Add(mb);
			}
			return list;
		}

		/// <summary>Sends the message to the started scripts of every object active in the hierarchy.</summary>
		internal static void Broadcast(string message)
		{
			foreach (GameObject go in Live.ToArray())
			{
				foreach (MonoBehaviour mb in Scripts(go))
				{
					if (mb.m_Started && go.activeInHierarchy) Send(mb, message);
				}
			}
		}

		/// <summary>Sends the message to every script on the object (SendMessage: not to inactive objects).</summary>
		internal static void SendMessage(GameObject go, string message)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in Scripts(go)) Send(mb, message);
		}
		#endregion

		#region Awake and Start
		internal static void AwakeAdded(GameObject go)
		{
			if (DeferAwake == 0) Awaken(go);
		}

		/// <summary>Awake for every component not yet awoken in the part of the tree that is active.</summary>
		internal static void Awaken(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c.m_Awoken || c.m_Destroyed) continue;
				c.m_Awoken = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) Send(mb, "Awake");
				else c.EngineAwake();
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Awaken(child.m_GameObject);
		}

		internal static void AwakenAll()
		{
			foreach (GameObject go in Roots) Awaken(go);
		}

		internal static bool StartPending
		{
			get { return Live.Exists(go => go.activeInHierarchy && Scripts(go).Exists(mb => mb.m_Awoken && !mb.m_Started)); }
		}

		internal static void CallStarts()
		{
			foreach (GameObject go in Live.ToArray())
			{
				foreach (MonoBehaviour mb in Scripts(go))
				{
					if (mb.m_Awoken && !mb.m_Started && go.activeInHierarchy)
					{
						mb.m_Started = true;
						Send(mb, "Start");
					}
				}
			}
		}

		/// <summary>Awake when a tree first becomes active; its coroutines end when it becomes inactive.</summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was && DeferAwake == 0) Awaken(go);
			else if (was && !now) ForTree(go, g => Scripts(g).ForEach(Scheduler.StopAll));
		}
		#endregion

		#region Destroy
		internal static void QueueDestroy(Object obj)
		{
			if (Object.IsAlive(obj) && !s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
		}

		internal static void ProcessDestroys()
		{
			while (s_PendingDestroy.Count > 0)
			{
				List<Object> batch = new List<Object>(s_PendingDestroy);
				s_PendingDestroy.Clear();
				DestroyNow(batch);
			}
		}

		private static void ForTree(GameObject go, Action<GameObject> action)
		{
			action(go);
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) ForTree(child.m_GameObject, action);
		}

		/// <summary>OnDestroy for every awoken script first, then the objects are gone (== null).</summary>
		internal static void DestroyNow(List<Object> batch)
		{
			batch = batch.FindAll(Object.IsAlive);
			List<Component> doomed = new List<Component>();
			foreach (Object o in batch)
			{
				if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
				else if (o is GameObject) ForTree((GameObject)o, g => doomed.AddRange(g.m_Components));
				else if (o is Component) doomed.Add((Component)o);
			}
			foreach (Component c in doomed)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
			}
			foreach (Object o in batch)
			{
				GameObject go = o as GameObject;
				Component comp = o as Component;
				if (go != null)
				{
					Transform t = go.m_Transform;
					if (!ReferenceEquals(t.m_Parent, null)) t.m_Parent.m_Children.Remove(t);
					t.m_Parent = null;
					ForTree(go, g => { g.m_Destroyed = true; Live.Remove(g); });
				}
				else if (comp != null && !(comp is Transform))
				{
					comp.m_GameObject.m_Components.Remove(comp);
				}
				else if (comp == null)
				{
					o.m_Destroyed = true;
				}
			}
			foreach (Component c in doomed)
			{
				c.m_Destroyed = true;
				if (c is MonoBehaviour) Scheduler.StopAll((MonoBehaviour)c);
			}
		}
		#endregion
	}
}
