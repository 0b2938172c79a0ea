/*
 * Holds a new game's chosen difficulty, with ironman and tutorial modes both off by default.
 */
namespace WELRENIX.Save
{
	public class NewGameData
	{
		public string Difficulty { get; set; }
		public bool IronManMode { get; set; }
		public bool TutorialMode { get; set; }

		public NewGameData(string difficulty)
		{
			Difficulty = difficulty;
			IronManMode = false;
			TutorialMode = false;
		}
	}
}
