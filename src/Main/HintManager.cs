using System.Collections.Generic;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;

namespace WELRENIX.Main
{
	/// <summary>
	/// Holds the hints of HintCollection and picks the one that fits the game as it stands.
	/// </summary>
	public sealed class HintManager
	{
		public static HintManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		private HintManager()
		{
		}

		public void Initialize(HintContainer hints)
		{
			m_hints.Clear();

			if (hints == null)
			{
				Debugger.Log(Debugger.Severity.Error, "Hint data was invalid.");
				return;
			}

			m_hints.AddRange(hints.Hints);
		}

		/// <summary>
		/// The text of the first hint whose condition holds, or null when none does.
		/// </summary>
		public string GetHint()
		{
			InteractionData data = new InteractionData();
			foreach (HintData hint in m_hints)
			{
				if (hint.Condition == null || hint.Condition.Evaluate(data))
					return hint.Text;
			}

			return null;
		}

		private List<HintData> m_hints = new List<HintData>();

		private static readonly HintManager m_instance = new HintManager();
	}
}
