using WELRENIX.EventSystem;

namespace WELRENIX.Save
{
    /// <summary>
    /// Posted after a saved game has been loaded into the SaveSystem.
    /// </summary>
    public class GameLoaded : EventBase { }

    /// <summary>
    /// Posted after the current game has been written to a save file.
    /// </summary>
    public class GameSaved : EventBase { }

    /// <summary>
    /// Posted when a new game is being created, before any save data exists, with the modes chosen
    /// for it.
    /// </summary>
    public class NewGameStarting : EventBase
    {
        public string Difficulty { get; private set; }
        public bool TutorialMode { get; private set; }
        public bool IronManMode { get; private set; }

        public NewGameStarting(string difficulty, bool tutorialMode, bool ironManMode)
        {
            Difficulty = difficulty;
            TutorialMode = tutorialMode;
            IronManMode = ironManMode;
        }
    }
}
