// Stand-in for the Unity engine: the base of every engine object, with Unity's "destroyed equals null" rule.
namespace UnityEngine
{
	/// <summary>
	/// Base of all engine objects. A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		internal bool m_Destroyed;
		private string m_Name = string.Empty;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Lifecycle.QueueDestroy(obj);
		}

		/// <summary>Keeps the GameObject across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).m_DontDestroy = true;
		}

		/// <summary>Copies a GameObject with its whole tree (see Cloner).</summary>
		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate((GameObject)original);
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null);
			bool yNull = ReferenceEquals(y, null);
			if (xNull && yNull) return true;
			if (xNull) return y.m_Destroyed;
			if (yNull) return x.m_Destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
