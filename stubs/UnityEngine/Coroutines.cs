// Stand-in for the Unity engine: yield instructions and the coroutine and Invoke scheduler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of the things a coroutine can yield.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		internal int m_WaitFrame;
		internal float m_WaitTime;
		internal Coroutine m_WaitFor;
		internal AsyncOperation m_WaitOp;

		internal Coroutine()
		{
		}
	}

	/// <summary>Waits the given seconds of game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Waits for the next fixed step; here, the next frame.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>
	/// Runs coroutines after Update each frame and calls Invokes whose time came.
	/// </summary>
	internal static class Scheduler
	{
		internal static int Frame;
		private static readonly List<Coroutine> s_Routines = new List<Coroutine>();
		private static readonly List<Tuple<MonoBehaviour, MethodInfo, float>> s_Invokes = new List<Tuple<MonoBehaviour, MethodInfo, float>>();

		internal static bool Busy { get { return s_Routines.Exists(Waiting) || s_Invokes.Count > 0; } }

		/// <summary>
		/// A routine that yields null polls for something else to happen; it keeps the engine busy
		/// only while it waits on time, a load, or a routine that does.
		/// </summary>
		private static bool Waiting(Coroutine c)
		{
			return !c.m_Done && (c.m_WaitTime > Time.time || (c.m_WaitOp != null && !c.m_WaitOp.isDone) || (c.m_WaitFor != null && Waiting(c.m_WaitFor)));
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Routines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
		private static void Step(Coroutine c)
		{
			bool more = false;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Lifecycle.Report(e);
			}
			if (!more || c.m_Done)
			{
				Stop(c);
				return;
			}
			object current = c.m_Routine.Current;
			c.m_WaitFrame = Frame + 1;
			c.m_WaitTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).m_Seconds : 0f;
			c.m_WaitFor = current as Coroutine;
			c.m_WaitOp = current as AsyncOperation;
			if (current is IEnumerator) c.m_WaitFor = c.m_Owner.StartCoroutine((IEnumerator)current);
		}

		private static bool Ready(Coroutine c)
		{
			return Frame >= c.m_WaitFrame && Time.time >= c.m_WaitTime
				&& (c.m_WaitFor == null || c.m_WaitFor.m_Done) && (c.m_WaitOp == null || c.m_WaitOp.isDone);
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine c in s_Routines.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed) Stop(c);
				else if (Ready(c)) Step(c);
			}
		}

		internal static void Stop(Coroutine c)
		{
			c.m_Done = true;
			s_Routines.Remove(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Routines.FindAll(r => ReferenceEquals(r.m_Owner, owner))) Stop(c);
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float time)
		{
			MethodInfo m = Lifecycle.Find(owner.GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			s_Invokes.Add(Tuple.Create(owner, m, Time.time + time));
		}

		internal static void RunInvokes()
		{
			foreach (Tuple<MonoBehaviour, MethodInfo, float> call in s_Invokes.FindAll(i => i.Item3 <= Time.time))
			{
				s_Invokes.Remove(call);
				if (!call.Item1.m_Destroyed) Lifecycle.Call(call.Item1, call.Item2);
			}
			s_Invokes.RemoveAll(i => i.Item1.m_Destroyed);
		}
	}
}
