/*
 * Saves and loads games and the stats file as XML, logging any exception and returning false or
 * null instead of throwing. SaveGame nests the serialized data inside a Data element after the
 * header, and LoadGame skips straight to that element without parsing the header.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

using WELRENIX.Main;
using WELRENIX.Save;

namespace WELRENIX.ThirdPartyInterfaces
{
	/// <summary>
	/// Keeps saved games and stats as files on disk. A game is written as a .welrenix file, its
	/// GameSave header followed by the persisted data; the stats file holds the stat data alone.
	/// The data contract serializer is used because both roots hold dictionaries.
	/// </summary>
	public class FileSaveAdapter : WelrenixBase, ISaveAdapter
	{
		private const string DataElement = "Data";

		public bool SaveGame(GameSave info, PersistedData data)
		{
			try
			{
				// Creates the save folder when it is missing; an existing folder is left as it is.
				Directory.CreateDirectory(info.Info.Directory);

				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;

				using (XmlWriter writer = XmlWriter.Create(info.Info.FullPath, settings))
				{
					writer.WriteStartElement(GameSave.RootElement);
					info.WriteHeader(writer);
					// The header must not write an element with this name, because LoadGame stops
					// at the first one it finds.
					writer.WriteStartElement(DataElement);
					new DataContractSerializer(typeof(PersistedData)).WriteObject(writer, data);
					writer.WriteEndElement();
					writer.WriteEndElement();
				}

				Debugger.LogFormat(Debugger.Severity.Normal, "Game saved to {0}.", info.Info.FullPath);
				return true;
			}
			catch (Exception e)
			{
				Debugger.LogException(e);
				return false;
			}
		}

		public PersistedData LoadGame(GameSave info)
		{
			try
			{
				using (XmlReader reader = XmlReader.Create(info.Info.FullPath))
				{
					if (reader.ReadToFollowing(DataElement))
					{
						// Consumes the Data start tag, then MoveToContent skips the indentation
						// whitespace so the serializer begins at the PersistedData element.
						reader.ReadStartElement(DataElement);
						reader.MoveToContent();
						return (PersistedData)new DataContractSerializer(typeof(PersistedData)).ReadObject(reader);
					}
				}

				// Reached only when the file has no Data element; an unreadable file throws
				// instead and is logged below.
				Debugger.LogFormat(Debugger.Severity.Error, "No saved game found in {0}.", info.Info.FullPath);
			}
			catch (Exception e)
			{
				Debugger.LogException(e);
			}

			return null;
		}

		public StatData LoadStats(string fullPath)
		{
			// A missing stats file gives null without logging, unlike a read failure.
			if (!File.Exists(fullPath))
				return null;

			try
			{
				using (FileStream stream = File.OpenRead(fullPath))
				{
					return (StatData)new DataContractSerializer(typeof(StatData)).ReadObject(stream);
				}
			}
			catch (Exception e)
			{
				Debugger.LogException(e);
				return null;
			}
		}

		public bool SaveStats(string fullPath, StatData data)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;

				using (XmlWriter writer = XmlWriter.Create(fullPath, settings))
				{
					new DataContractSerializer(typeof(StatData)).WriteObject(writer, data);
				}

				return true;
			}
			catch (Exception e)
			{
				Debugger.LogException(e);
				return false;
			}
		}
	}
}
