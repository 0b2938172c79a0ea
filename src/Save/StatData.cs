/*
 * Everything the stat manager persists: build info plus achievements, game stats and checklist
 * progress, each in a dictionary keyed by ID. A new instance starts empty and is a valid blank
 * state.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

 using WELRENIX.GameData.Serializables;

namespace WELRENIX.Save
{
	[Serializable]
	public class StatData
	{
		public BuildInfo GameBuildInfo = new BuildInfo();

		[XmlElement("Achievement")]
		public Dictionary<string, GlobalState> Achievements = new Dictionary<string, GlobalState>();

		[XmlElement("GameStat")]
		public Dictionary<string, GameStat> GameStats = new Dictionary<string, GameStat>();

        [XmlElement("ChecklistProgress")]
        public Dictionary<string, ChecklistProgress> ChecklistsProgress = new Dictionary<string, ChecklistProgress>();
	}
}
