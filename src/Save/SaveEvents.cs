/*
 * Event types raised around the save system: initialization, which carries the chosen difficulty
 * string, the start of a new game and game unloading.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.Save
{
    public class SaveSystemInitialized : EventBase
    {
        public string Difficulty { get; set; }

        public SaveSystemInitialized(string difficulty)
        {
            Difficulty = difficulty;
        }
    }

    public class EventNewGameStarted : EventBase { }
    public class GameUnloading : EventBase { }
}
