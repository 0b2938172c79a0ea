// Stand-in for the Unity engine: script components, their coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of game scripts. Unity messages (Awake, Start, Update, OnGUI, OnDestroy...) are found
	/// by name, private ones on base classes included (see Messages).
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		/// <summary>Runs the routine up to its first yield now, then once per frame as it asks.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Scheduler.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			Scheduler.StopAll(this);
		}

		/// <summary>Calls the method of that name (any access) after the given game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Scheduler.Invoke(this, methodName, time);
		}
	}
}
