using System.IO;
using System.Xml;
using UnityEngine;

namespace WELRENIX.Save
{
    /// <summary>
    /// The header of one save file: what the load and save window shows of it. A save file is an
    /// XML document whose root holds this header, followed by the saved game itself, which only
    /// the save adapter reads.
    /// </summary>
    public class GameSave
    {
        public const string RootElement = "WelrenixSave";
        public const string HeaderElement = "Header";

        #region Properties

        /// <summary>
        /// Gets or sets the id of the save; it also names the file.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the player's name.
        /// </summary>
        public string Player { get; set; }

        /// <summary>
        /// Gets or sets the name of the scene the game was saved in.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets the difficulty of the saved game.
        /// </summary>
        public string Difficulty { get; set; }

        /// <summary>
        /// Gets or sets the play time of the saved game.
        /// </summary>
        public PlayTime TotalPlayTime { get; set; }

        /// <summary>
        /// Gets or sets the number of turns played.
        /// </summary>
        public int Turns { get; set; }

        /// <summary>
        /// Gets or sets the file the save lives in.
        /// </summary>
        public FileData Info { get; set; }

        /// <summary>
        /// Gets the thumbnail of the save; null when no thumbnail was loaded.
        /// </summary>
        public Texture2D Thumbnail { get; private set; }

        #endregion // Properties

        /// <summary>
        /// Creates an empty header for a new save.
        /// </summary>
        public GameSave()
        {
        }

        /// <summary>
        /// Reads the header of an existing save file. Throws when the file cannot be read or is
        /// not a save file.
        /// </summary>
        /// <param name="fullPath">The full path of the save file.</param>
        /// <param name="loadThumbnail">Whether to load the thumbnail too.</param>
        public GameSave(string fullPath, bool loadThumbnail)
        {
            Info = new FileData(fullPath);

            using (XmlReader reader = XmlReader.Create(fullPath))
            {
                if (!reader.ReadToFollowing(HeaderElement))
                    throw new InvalidDataException(string.Format("{0} is not a save file.", fullPath));

                ID = reader.GetAttribute("ID");
                Player = reader.GetAttribute("Player");
                Location = reader.GetAttribute("Location");
                Difficulty = reader.GetAttribute("Difficulty");
                TotalPlayTime = new PlayTime(reader.GetAttribute("PlayTime") ?? "0.0.0");

                int turns = 0;
                Turns = int.TryParse(reader.GetAttribute("Turns"), out turns) ? turns : 0;
            }
        }

        /// <summary>
        /// Writes this header as the element that the reading constructor expects.
        /// </summary>
        public void WriteHeader(XmlWriter writer)
        {
            writer.WriteStartElement(HeaderElement);
            writer.WriteAttributeString("ID", ID ?? string.Empty);
            writer.WriteAttributeString("Player", Player ?? string.Empty);
            writer.WriteAttributeString("Location", Location ?? string.Empty);
            writer.WriteAttributeString("Difficulty", Difficulty ?? string.Empty);
            writer.WriteAttributeString("PlayTime", (TotalPlayTime ?? new PlayTime()).ToString());
            writer.WriteAttributeString("Turns", Turns.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Deletes the save file.
        /// </summary>
        public void Delete()
        {
            if (Info != null && File.Exists(Info.FullPath))
            {
                File.Delete(Info.FullPath);
            }
        }

        /// <summary>
        /// The id, which is also the name of the save file.
        /// </summary>
        public override string ToString()
        {
            return ID;
        }
    }
}
