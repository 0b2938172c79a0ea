using System;
using System.IO;

using WELRENIX;
using WELRENIX.Save;

namespace WELRENIX.Save
{
    /// <summary>
    /// Describes one save file by its parts; FullName and FullPath are always rebuilt from these
    /// parts and never stored.
    /// </summary>
    public class FileData
    {

        // Backing fields.
        private string fileName;
        private string directory;
        private string extension;
        private DateTime lastModified;

        #region Properties

        /// <summary>
        /// The FileName property represents the name of the file not including
        /// the file extension or the file's location.  If the file is "cap.welrenix"
        /// then the value of this property will be "cap"  Setting this value
        /// will change the name of the FullName path when creating new
        /// instances.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// The directory property represents the directory that the file resides
        /// in.  If the file is "C:\Games\cap.welrenix" then the value of this property
        /// will be "C:\Games"
        /// </summary>
        public string Directory
        {
            get { return directory; }
            set { directory = value; }
        }
        /// <summary>
        /// The FullName property represents the name of the file
        /// including the file extension.  If the file is "cap.welrenix" then
        /// the value of this property will be "cap.welrenix"
        /// </summary>
        public string FullName
        {
            get
            {
                // Extension must keep its leading dot: "cap" + ".welrenix" gives "cap.welrenix".
                return this.FileName + Extension;
            }
        }
        /// <summary>
        /// The total path to the file complete with directory information, 
        /// the filename with out the extension and the extension.
        /// If the file is "C:\Games\cap.welrenix" then the value of this
        /// property will be "C:\Games\cap.welrenix"
        /// </summary>
        public string FullPath
        {
            get
            {
                // Path.Combine throws if Directory is null, as it is after a missing file.
                return System.IO.Path.Combine(this.Directory,this.FullName);
            }
        }

        /// <summary>
        /// The Extension property represents the file's extension
        /// attribute.  If the file is "cap.welrenix" then the value of this
        /// property will be ".welrenix"
        /// </summary>
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
        /// <summary>
        /// The LastModified property represents the date the file
        /// was last modified.  
        /// </summary>
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }

        #endregion

        /// <summary>
        /// Default Class Constructor
        /// </summary>
        public FileData()
        {
        }
        /// <summary>
        /// Allows a file class to be created by passing the full path
        /// of the file to be opened or created.
        /// </summary>
        /// <param name="fullPath">The full path of the file to be evaluated</param>
        public FileData(string fullPath, string extension = ".welrenix")
        {
            FileInfo info = new FileInfo(fullPath);
            // A missing file leaves every string null and LastModified at DateTime.MinValue.
            if (info.Exists)
            {
                // The extension on disk is taken off the name and kept as Extension, so
                // "cap.welrenix" gives "cap" and ".welrenix".
                this.FileName = Path.GetFileNameWithoutExtension(info.Name);
                this.Directory = info.DirectoryName;
                this.Extension = info.Extension;
                // LastWriteTime is in local time.
                this.LastModified = info.LastWriteTime;
            }
        }
    }
}
