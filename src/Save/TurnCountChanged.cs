using WELRENIX.EventSystem;
using UnityEngine;

namespace WELRENIX.Save{

	/// <summary>
	/// Event indicating the current turn count has changed
	/// </summary>
	public class TurnCountChanged : EventBase{



		/// <summary>
		/// Gets the current turn count
		/// </summary>
		public int	CurrentTurnCount {
			get;
			private set;
		}

		/// <summary>
		/// The change in count that produced CurrentTurnCount. The sign is whatever the caller
		/// passes in.
		/// </summary>
		public int Difference {
			get;
			private set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WELRENIX.Save.TurnCountChanged"/> class.
		/// </summary>
		/// <param name="currentTurnCount">Current turn count.</param>
		/// <param name="difference">Difference</param>
		public TurnCountChanged(int currentTurnCount, int difference){
			CurrentTurnCount = currentTurnCount;
			Difference		 = difference;

		}


	}
}
