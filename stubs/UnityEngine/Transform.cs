// Stand-in for the Unity engine: the hierarchy and placement of game objects.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Parent, children and position of a GameObject (no rotation or scale).
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition;

		internal Transform()
		{
		}

		/// <summary>Setting it keeps the world position, as in Unity 4.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(m_Parent, value)) return;
				GameObject go = m_GameObject;
				bool was = go.activeInHierarchy;
				Vector3 world = position;
				if (!ReferenceEquals(m_Parent, null)) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (!ReferenceEquals(value, null)) value.m_Children.Add(this);
				position = world;
				Lifecycle.ActiveChanged(go, was);
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 position
		{
			get
			{
				if (ReferenceEquals(m_Parent, null)) return m_LocalPosition;
				Vector3 p = m_Parent.position;
				return new Vector3(p.x + m_LocalPosition.x, p.y + m_LocalPosition.y, p.z + m_LocalPosition.z);
			}
			set
			{
				Vector3 p = ReferenceEquals(m_Parent, null) ? new Vector3(0f, 0f, 0f) : m_Parent.position;
				m_LocalPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
			}
		}
	}
}
