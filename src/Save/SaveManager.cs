using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace WELRENIX.Save
{
    /// <summary>
    /// Responsible for querying the contents of the operating system's save directory.
    /// </summary>
    public class SaveManager
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static readonly SaveManager m_instance = new SaveManager();

        #region Properties

        /// <summary>
        /// Gets the save path the game is using.
        /// </summary>
        public string SavePath
        {
            // Unity's per-application writable directory. Saves and the settings file both live
            // here.
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// Access the singleton instance.
        /// </summary>
        public static SaveManager Instance
        {
            get { return m_instance; }
        }

        #endregion // Properties

        /// <summary>
        /// Creates a new instance of the SaveManager class.
        /// </summary>
        private SaveManager()
        {
            // The singleton is built when the class is first used, so this log appears once per
            // run.
            Debugger.LogFormat(Debugger.Severity.Normal, "Save path: {0}", SavePath);
        }

        /// <summary>
        /// Deletes the given save file.
        /// </summary>
        /// <param name="save"></param>
        public void DeleteSave(GameSave save)
        {
            if (save != null)
            {
                save.Delete();
            }
        }

        /// <summary>
        /// If a saved game exists with the given file id, returns its contents.
        /// </summary>
        /// <param name="fileID">The unique file id.</param>
        /// <returns></returns>
        public GameSave GetSaveFile(string fileID)
        {
            // Rescans the directory on every call without thumbnails. The first save with a
            // matching ID is returned, and the result is null when none matches, so callers must
            // check.
            List<GameSave> saves = GetSaveFiles();
            foreach (var save in saves)
            {
                if (save.ID == fileID)
                {
                    return save;
                }
            }

            Debugger.LogFormat(Debugger.Severity.Warning, "Unable to find a game save with the id {0} at path {1}.", fileID, SavePath);
            return null;
        }

        /// <summary>
        /// Verifies the existence of, and returns any save files in the save directory as a list.
        /// </summary>
        /// <returns>A list of save files.</returns>
        public List<GameSave> GetSaveFiles()
        {
            return GetSaveFiles(false);
        }

        /// <summary>
        /// Verifies the existence of, and returns any save files in the save directory as a list.
        /// </summary>
        /// <param name="loadThumbnails">Whether or not to load thumbnails. If true, they will
        /// occupy more memory.</param>
        /// <returns>A list of save files.</returns>
        public List<GameSave> GetSaveFiles(bool loadThumbnails)
        {
            try
            {
                // Verify that the save directory exists, otherwise there are no saves.
                if (Directory.Exists(SavePath))
                {
                    // Only files directly in the save directory are listed, not subdirectories.
                    string[] saves = Directory.GetFiles(SavePath);
                    List<GameSave> saveFiles = new List<GameSave>();
                    foreach (var save in saves)
                    {
                        // A substring test on the full path, not an extension check. Any path
                        // containing ".welrenix" is treated as a save.
                        if (save.Contains(".welrenix"))
                        {
                            // A save that fails to load is logged and left out; the others stay.
                            try
                            {
                                saveFiles.Add(new GameSave(save, loadThumbnails));
                            }
                            catch (Exception ex)
                            {
                                Debugger.LogException(ex);
                            }
                        }
                    }

                    return saveFiles;
                }
                else
                {
                    return new List<GameSave>();
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as an unreadable save directory, is logged and reported
                // as no saves.
                Debugger.LogException(ex);
                return new List<GameSave>();
            }
        }
    }
}
