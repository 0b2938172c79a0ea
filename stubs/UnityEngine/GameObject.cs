// Stand-in for the Unity engine: game objects, their components and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An object in the scene (or, built inside Engine.BuildAsset, an asset such as a prefab).
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly Transform m_Transform;
		internal readonly bool m_IsAsset;
		internal bool m_Active = true;
		internal bool m_DontDestroy;

		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = Lifecycle.BuildingAssets;
			m_Transform = new Transform();
			Attach(m_Transform);
			Lifecycle.Register(this);
		}

		public Transform transform { get { return m_Transform; } }

		public bool activeSelf { get { return m_Active; } }

		/// <summary>Active itself and all its parents; assets are never active in the scene.</summary>
		internal bool activeInHierarchy { get { return !m_IsAsset && m_Destroyed == false && ActiveTree; } }

		internal bool ActiveTree
		{
			get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.ActiveTree); }
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			Lifecycle.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the components named by RequireComponent first; Awake runs at once on an active object.</summary>
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Lifecycle.AwakeAdded(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed) found.Add((T)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>Depth first, this object first; inactive objects are skipped.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.ActiveTree) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_Transform.m_Children)
			{
				Collect(child.m_GameObject, found);
			}
		}
	}
}
