using System.Collections.Generic;

namespace WELRENIX.Main
{
	/// <summary>
	/// Registry of every live WelrenixBase. Objects join on Awake and leave on destroy; lookups
	/// match by type, so interfaces such as ISaveAdapter are found through the objects that
	/// implement them. Destroyed objects that have not yet left are skipped.
	/// </summary>
	public sealed class GameController
	{
		public static GameController Instance
		{
			get
			{
				return m_instance;
			}
		}

		private GameController()
		{
		}

		public void RegisterObject(IWelrenixObject obj)
		{
			m_objects.Add(obj);
		}

		public void UnregisterObject(IWelrenixObject obj)
		{
			m_objects.Remove(obj);
		}

		/// <summary>
		/// The first registered object that is a T, or null when there is none.
		/// </summary>
		public T GetObject<T>()
		{
			foreach (IWelrenixObject current in m_objects)
			{
				if (current is T && IsAlive(current))
					return (T)current;
			}

			return default(T);
		}

		/// <summary>
		/// Every registered object that is a T, in order of registration. The list is a copy, so
		/// objects may join or leave while it is walked.
		/// </summary>
		public IEnumerable<T> GetObjects<T>()
		{
			List<T> retVal = new List<T>();
			foreach (IWelrenixObject current in m_objects)
			{
				if (current is T && IsAlive(current))
					retVal.Add((T)current);
			}

			return retVal;
		}

		private static bool IsAlive(IWelrenixObject obj)
		{
			// A destroyed Unity object compares equal to null, though the reference is still set.
			UnityEngine.Object unityObject = obj as UnityEngine.Object;
			return (object)unityObject == null || unityObject != null;
		}

		private static readonly GameController m_instance = new GameController();

		private List<IWelrenixObject> m_objects = new List<IWelrenixObject>();
	}
}
