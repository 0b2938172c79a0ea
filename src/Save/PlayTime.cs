using System;

namespace WELRENIX.Save
{
    /// <summary>
    /// Keeps precise track of time.
    /// </summary>
    [Serializable]
    public class PlayTime
    {
        /// <summary>
        /// Holds the fraction of a second not yet counted. It is not part of ToString, so a round
        /// trip through the string form drops it.
        /// </summary>
        private float m_timer = 0;

        /// <summary>
        /// Gets or sets the number of hours.
        /// </summary>
        public int Hours { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes.
        /// </summary>
        public int Minutes { get; set; }

        /// <summary>
        /// Gets or sets the number of seconds.
        /// </summary>
        public int Seconds { get; set; }

        /// <summary>
        /// Initializes a new instance of the PlayTime class.
        /// </summary>
        public PlayTime()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PlayTime class.
        /// </summary>
        /// <param name="time">A string in the format of: {0}.{1}.{2} where {0} is hours, {1} is minutes and {2} is seconds.</param>
        public PlayTime(string time)
        {
            // Needs at least three dot-separated parts, e.g. "1.5.30" gives 1h 5m 30s. Fewer parts
            // throw IndexOutOfRangeException, and a non-numeric part becomes 0.
            string[] split = time.Split('.');

            int hours = 0;
            Hours = int.TryParse(split[0], out hours) ? hours : 0;

            int minutes = 0;
            Minutes = int.TryParse(split[1], out minutes) ? minutes : 0;

            int seconds = 0;
            Seconds = int.TryParse(split[2], out seconds) ? seconds : 0;
        }

        /// <summary>
        /// Initializes a new instance of the PlayTime class.
        /// </summary>
        /// <param name="hours">The hours.</param>
        /// <param name="minutes">The minutes.</param>
        /// <param name="seconds">The seconds.</param>
        public PlayTime(int hours, int minutes, int seconds)
        {
            Hours = hours;
            Minutes = minutes;
            Seconds = seconds;
        }

        /// <summary>
        /// Returns a string containing the playtime info.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // No zero padding, so 1h 5m 3s gives "1.5.3", which the string constructor parses back
            // unchanged.
            return string.Format("{0}.{1}.{2}", Hours, Minutes, Seconds);
        }

        /// <summary>
        /// Updates the timer.
        /// </summary>
        /// <param name="deltaTime"></param>
        public void Update(float deltaTime)
        {
            m_timer += deltaTime;

            // Keep track of fractions of time
            if (m_timer >= 1f)
            {
                m_timer -= 1f;

                // Update seconds and minutes tick over
                Seconds += 1;
                // Minutes only roll over when Seconds overflows, and Hours when Minutes does.
                // Hours have no upper bound.
                if (Seconds >= 60)
                {
                    Seconds -= 60;
                    Minutes += 1;
                    if (Minutes >= 60)
                    {
                        Minutes -= 60;
                        Hours += 1;
                    }
                }
            }
        }
    }
}
