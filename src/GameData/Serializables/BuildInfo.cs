using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// The version and date of the build, read from GameBuildInfo.xml.
	/// </summary>
	[XmlRoot]
	public class BuildInfo : IContainer
	{
		public string Version { get; set; }
		public string BuildDate { get; set; }

		public BuildInfo()
		{
			Version = string.Empty;
			BuildDate = string.Empty;
		}

		public BuildInfo(BuildInfo other)
		{
			Version = other.Version;
			BuildDate = other.BuildDate;
		}
	}
}
