using UnityEngine;

namespace WELRENIX.Input
{
	/// <summary>
	/// Delay request event to request that no cursor updates happen until its fired or a specific timeout throw
	/// called by the cursor manager
	/// </summary>
	public class ActionDelayRequest : WELRENIX.EventSystem.EventBase
	{
		/// <summary>
		/// A negative value, -1 by default, means wait for the action completed event rather than a
		/// fixed time.
		/// </summary>
		public float DelayUntil { get; private set; }

		public bool HideCursor { get; private set; }

		/// <summary>
		/// Initializes a new instance of the ActionDelayRequest class with specific time to delay until action completed event.
		/// </summary>
		/// <param name="delayTime">Time to delay</param>
		public ActionDelayRequest(float delayTime = -1)
		{
			// Without a hide flag the cursor is hidden by default.
			DelayUntil = delayTime;
			HideCursor = true;
		}

		/// <summary>
		/// Initializes a new instance of the ActionDelayRequest class with specific time to delay until action completed event.
		/// </summary>
		/// <param name="delayTime">Time to delay</param>
		/// <param name="hideCursor">Should the cursor hide until delay complete</param>
		public ActionDelayRequest(float delayTime, bool hideCursor)
		{
			DelayUntil = delayTime;
			HideCursor = hideCursor;
		}

		/// <summary>
		/// Initializes a new instance of the ActionDelayRequest class.  Delay until action complete event
		/// </summary>
		/// <param name="hideCursor">If set to <c>true</c> hide cursor.</param>
		public ActionDelayRequest(bool hideCursor)
		{
			// -1 means no timeout; the delay lasts until the action completed event.
			DelayUntil = -1;
			HideCursor = hideCursor;
		}
	}
}
