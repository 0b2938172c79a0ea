using System.Collections.Generic;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Save;

using Action = WELRENIX.GameData.Serializables.Action;

namespace WELRENIX.Main
{
	/// <summary>
	/// Ticks the saved turn counters and the scenes' turn actions once for every turn that has
	/// passed. Turns are counted from TurnCountChanged and used up by UpdateCounters, which the
	/// CommandHandler calls after each batch of actions.
	/// </summary>
	public sealed class TurnManager
	{
		public static TurnManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		private TurnManager()
		{
		}

		/// <summary>
		/// Starts counting for the game the SaveSystem has just loaded; its counters are kept in
		/// the save data.
		/// </summary>
		public void Initialize()
		{
			m_pendingTurns = 0;

			EventManager.Instance.Unsubscribe<TurnCountChanged>(OnTurnCountChanged);
			EventManager.Instance.Subscribe<TurnCountChanged>(OnTurnCountChanged);
		}

		/// <summary>
		/// Adds a counter; one with the same id is replaced.
		/// </summary>
		public void RegisterTurnCounter(TurnCounter counter)
		{
			RemoveTurnCounter(counter.ID);
			SaveSystem.Instance.Data.TurnCounters.Add(counter);
		}

		public void RemoveTurnCounter(string id)
		{
			SaveSystem.Instance.Data.TurnCounters.RemoveAll(c => c.ID == id);
		}

		/// <summary>
		/// Runs one tick for every turn that passed since the last call.
		/// </summary>
		public void UpdateCounters()
		{
			while (m_pendingTurns > 0 && SaveSystem.Instance.Initialized)
			{
				m_pendingTurns--;

				foreach (TurnCounter counter in SaveSystem.Instance.Data.TurnCounters.ToArray())
				{
					if (m_counting.Contains(counter))
						TickCounter(counter);
				}

				foreach (WelrenixScene scene in GameController.Instance.GetObjects<WelrenixScene>())
					scene.OnTurn();
			}
			m_pendingTurns = 0;
		}

		/// <summary>
		/// Counts one turn down and queues the update function, or the expire function when the
		/// count runs out; a repeating counter then starts over, any other is removed.
		/// </summary>
		private void TickCounter(TurnCounter counter)
		{
			ItemInstance caller = counter.LinkUseCount ? ItemManager.Instance.GetInstanceData(counter.CallerID) : null;
			if (caller != null)
				counter.Count = caller.UseCount;

			counter.Count--;

			if (counter.Count > 0)
			{
				QueueFunction(counter.UpdateFunction, counter.CallerID);
			}
			else
			{
				QueueFunction(counter.ExpireFunction, counter.CallerID);

				if (counter.Repeat)
					counter.Count = counter.InitialCount;
				else
					RemoveTurnCounter(counter.ID);
			}

			if (caller != null)
				caller.UseCount = counter.Count;
		}

		private void QueueFunction(string functionID, string callerID)
		{
			if (string.IsNullOrEmpty(functionID))
				return;

			EventManager.Instance.Post(new QueueActionEvent(new List<Action> { new CallScriptFunction(functionID) }, callerID));
		}

		private void OnTurnCountChanged(TurnCountChanged e)
		{
			if (e.Difference > 0)
			{
				// Counters made during this turn start counting with the next one.
				if (m_pendingTurns == 0)
					m_counting = new List<TurnCounter>(SaveSystem.Instance.Data.TurnCounters);
				m_pendingTurns += e.Difference;
			}
		}

		private int m_pendingTurns = 0;
		private List<TurnCounter> m_counting = new List<TurnCounter>();

		private static readonly TurnManager m_instance = new TurnManager();
	}
}
