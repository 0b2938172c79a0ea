// Stand-in for the Unity engine: components and behaviours.
namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject; its name is the name of its GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject.transform; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		internal override string GetName() { return m_GameObject.name; }
		internal override void SetName(string value) { m_GameObject.name = value; }

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		/// <summary>Called once when the GameObject is first active (engine components only).</summary>
		internal virtual void EngineAwake()
		{
		}
	}

	/// <summary>
	/// A component that Unity can switch on and off; the game does not use the switch.
	/// </summary>
	public class Behaviour : Component
	{
	}
}
