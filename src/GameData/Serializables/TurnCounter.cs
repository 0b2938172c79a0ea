namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Counts turns down for its caller: UpdateFunction runs each turn and ExpireFunction when the
	/// count runs out; with Repeat the count starts over from InitialCount. With LinkUseCount the
	/// count is kept in the caller's use count.
	/// </summary>
	public class TurnCounter
	{
		public string ID { get; set; }
		public int Count { get; set; }
		public int InitialCount { get; set; }
		public bool Repeat { get; set; }
		public string CallerID { get; set; }
		public bool LinkUseCount { get; set; }
		public string UpdateFunction { get; set; }
		public string ExpireFunction { get; set; }

		public TurnCounter()
		{
		}

		public TurnCounter(string id, int count, bool repeat, string callerID, bool linkUseCount, string updateFunction, string expireFunction)
		{
			ID = id;
			Count = count;
			InitialCount = count;
			Repeat = repeat;
			CallerID = callerID;
			LinkUseCount = linkUseCount;
			UpdateFunction = updateFunction;
			ExpireFunction = expireFunction;
		}
	}
}
