/*
 * Loads XML data objects of IContainer types from the data folder, an absolute path or Unity
 * Resources. Each Load...From method first treats the content as encrypted text and decrypts it;
 * if that fails, it logs and retries the same content as plain XML. Any remaining exception is
 * logged and returned as null. The serializer's known types come from a caller's list or from
 * SupportedTypes, a cached scan for classes marked GameDataSerializable. LoadData tries an
 * existing file under Application.dataPath first and falls back to Resources.
 */
using WELRENIX.GameData.Crypto;
using WELRENIX.GameData.Serializables;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace WELRENIX.GameData
{

	/// <summary>
	/// Inherited = true and the inherit flag in GetSupportedTypes mean that marking a base class
	/// also enlists every subclass; Action relies on this for its derived actions.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct,
	AllowMultiple = false,
	Inherited = true)]
	public class GameDataSerializableAttribute : System.Attribute
	{
	}


	public static class GameDataLoader
	{
		/// <summary>
		/// Filled on the first read of SupportedTypes and then reused, so assemblies loaded after
		/// that read are not scanned. If the scan throws, the field stays null and the next read
		/// retries.
		/// </summary>
		static Type[] m_supportedTypes = null;
		public static Type[] SupportedTypes
		{
			get
			{
				if (m_supportedTypes == null)
				{
					m_supportedTypes = GetSupportedTypes().ToArray ();
				}

				return m_supportedTypes;
			}
		}


		public static IEnumerable<Type> GetSupportedTypes()
		{
			List<Type> supports = new List<Type> ();
			Type gameDataSerializableType = typeof(GameDataSerializableAttribute);

			Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

			foreach(var assembly in loadedAssemblies)
			{

				Type[] assemblyTypes = assembly.GetTypes();
				foreach(var type in assemblyTypes)
				{
					// A type is added when its attributes, inherited ones included, contain
					// GameDataSerializableAttribute. An exception from GetTypes is not caught
					// here.
					object[] attributes = type.GetCustomAttributes (gameDataSerializableType, true);

					if (attributes.Length > 0) 
					{
						supports.Add (type);
					}
				}
			}

			return supports;
		}


		public static T LoadDataFromFile<T>(string folderPath, string fileNameWithExtension) where T : class, IContainer
		{
			// folderPath is taken relative to Application.dataPath; Path.Combine drops dataPath if
			// folderPath is rooted.
			string completePath = Path.Combine(Application.dataPath, folderPath);
			return LoadDataFromAbsolutePath<T> (completePath, fileNameWithExtension);
		}


		public static T LoadDataFromAbsolutePath<T>(string absolutePath, string fileNameWithExtension) where T : class, IContainer
		{

			try
			{
				var type = typeof(T);
				var serializer = new XmlSerializer (type, SupportedTypes);
                
				string completePath = Path.Combine (absolutePath, fileNameWithExtension);
				Debugger.LogFormat (Debugger.Severity.Info, "Loading file: {0}", completePath);

				using (FileStream fs = new FileStream (completePath,FileMode.Open))
				{
					try
					{
						//encrypted files
						var sr = new StreamReader(fs);
						// The StreamReader is left undisposed because disposing it would close fs,
						// which the fallback below still reads.
						var xml = Decrypter.Decrypt (sr.ReadToEnd ());
						using (XmlReader xmlReader = XmlReader.Create (new StringReader (xml))) 
						{
							return serializer.Deserialize (xmlReader) as T;
						}
					}
					catch (Exception)
					{
						// Reached on any exception in the try, including an XML error in content
						// that did decrypt. fs is rewound because ReadToEnd left it at the end,
						// and the raw stream is then parsed as plain XML.
						Debugger.LogFormat (Debugger.Severity.Info, "The file {0} could not be decrypted, continuing normally.", fileNameWithExtension);
						//Try legacy format
						fs.Position = 0;
						return serializer.Deserialize (fs) as T;
					}
				}
			}
			catch(Exception ex)
			{
				Debugger.LogException (ex);
				return default(T);
			}
		}

		public static T LoadDataFromFile<T>(string folderPath, string fileNameWithExtension, System.Type[] extraTypes) where T : class, IContainer
		{
			string completePath = Path.Combine(Application.dataPath, folderPath);
			return LoadDataFromAbsolutePath<T> (completePath, fileNameWithExtension,extraTypes);
		}


		public static T LoadDataFromAbsolutePath<T>(string absolutePath, string fileNameWithExtension, System.Type[] extraTypes) where T : class, IContainer
		{

			try
			{
				var type = typeof(T);
				var serializer = new XmlSerializer (type, extraTypes);

				string completePath = Path.Combine (absolutePath, fileNameWithExtension);
				Debugger.LogFormat (Debugger.Severity.Info, "Loading file: {0}", completePath);

				var file = new FileStream(completePath, FileMode.Open);

				//encrypted files
                try
				{
					return serializer.Deserialize (Decrypter.Decrypt(file, true)) as T;
					
				}
				catch (Exception)
				{
					Debugger.LogFormat (Debugger.Severity.Info, "The file {0} could not be decrypted, continuing normally.", fileNameWithExtension);
					//Try legacy format
					file.Position = 0;
					return serializer.Deserialize (file) as T;
				}
				finally
				{
					// Runs after the return expression has been evaluated, so deserialization
					// finishes before the stream closes.
					file.Dispose ();
				}

			}
			catch(Exception ex)
			{
				Debugger.LogException (ex);
				return default(T);
			}
		}

		public static T LoadDataFromResources<T>(string fileName) where T : class, IContainer
		{

			try
			{
				var type = typeof(T);
				var serializer = new XmlSerializer (type, SupportedTypes);

				Debugger.LogFormat (Debugger.Severity.Info, "Loading file: {0}", fileName);

				// Resources.Load takes a path relative to a Resources folder, without extension. A
				// missing asset gives null, so textAsset.text throws in both the decrypt try and
				// the fallback, and the outer catch returns null.
				var textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;

				string xml;
				try
				{
					xml = Decrypter.Decrypt(textAsset.text);
				}
				catch (Exception)
				{
					Debugger.LogFormat (Debugger.Severity.Info, "The file {0} could not be decrypted, continuing normally.", fileName);
					//Try legacy format
					xml = textAsset.text;
				}

				// Parsing sits outside the decrypt try, so malformed decrypted XML is not retried
				// as plain text; the method returns null instead.
				using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
				{
					return serializer.Deserialize(reader) as T;
				}
				
			}
			catch(Exception ex)
			{
				Debugger.LogException (ex);
				return default(T);
			}
		}

		public static T LoadDataFromResources<T>(string directory, string fileName) where T : class, IContainer
		{

			try
			{
				var type = typeof(T);
				var serializer = new XmlSerializer (type, SupportedTypes);

				Debugger.LogFormat (Debugger.Severity.Info, "Loading file {0} from directory {1}", fileName,directory);

				var textAsset = Resources.Load(directory + "/" + fileName, typeof(TextAsset)) as TextAsset;

				// Here parsing sits inside the try, so an XML error in decrypted content also
				// falls back to the raw text.
				try
				{
					var xml = Decrypter.Decrypt(textAsset.text);
					using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
					{
						return serializer.Deserialize(reader) as T;
					}
				}
				catch (Exception)
				{
					Debugger.LogFormat (Debugger.Severity.Info, "The file {0} could not be decrypted, continuing normally.", fileName);
					//Try legacy format
					var xml = textAsset.text;
                    using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
					{
						return serializer.Deserialize (reader) as T;
					}
				}

			}
			catch(Exception ex)
			{
				Debugger.LogException (ex);
				return default(T);
			}
		}

		public static T LoadDataFromResources<T>(string directory, string fileName, System.Type[] extraTypes) where T : class, IContainer
		{

			try
			{
				var type = typeof(T);
				var serializer = new XmlSerializer (type, extraTypes);

				Debugger.LogFormat (Debugger.Severity.Info, "Loading file {0} from directory {1}", fileName,directory);

				var textAsset = Resources.Load(directory + "/" + fileName, typeof(TextAsset)) as TextAsset;

				string xml;
				try
				{
					xml = Decrypter.Decrypt(textAsset.text);
				}
				catch (Exception)
				{
					Debugger.LogFormat (Debugger.Severity.Info, "The file {0} could not be decrypted, continuing normally.", fileName);
					//Try legacy format
					xml = textAsset.text;
				}

				using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
				{
					return serializer.Deserialize (reader) as T;
				}

			}
			catch(Exception ex)
			{
				Debugger.LogException (ex);
				return default(T);
			}
		}

		public static T LoadData<T>(string directory, string subDirectory, string fileName, string extension) 
			where T : class, IContainer
		{
			T data = default(T) ;
			// directory and subDirectory are joined with no separator, so directory must end with
			// one. For example, Data/ plus Items with fileName Weapons and extension .xml checks
			// Application.dataPath/Data/Items/Weapons.xml.
			string relativePath = directory + subDirectory;
			string completePath = Path.Combine(Application.dataPath, relativePath);
			string fileNameWithExtension = fileName + extension;
			string fullPath = Path.Combine (completePath, fileNameWithExtension);

			if (File.Exists (fullPath))
			{
				//application specific file
				Debugger.LogFormat (Debugger.Severity.Info, "Loading file {0} from directory {1}", fileName,directory);
				try
				{
					// LoadDataFromFile catches its own exceptions and returns null, so a bad file
					// normally reaches the Resources fallback through data == null rather than
					// through this catch.
					data = LoadDataFromFile<T> (relativePath,fileNameWithExtension);
				}
				catch (Exception ex)
				{
					Debugger.LogFormat (Debugger.Severity.Warning, "Unable to load file {0}. Loading default file from resources.", fullPath);
					Debugger.LogException (ex);
				}
			}

			if (data == null)
			{
				// Resources are looked up by subDirectory and fileName only, without directory or
				// extension: Items/Weapons in the example above, or just Weapons when subDirectory
				// is empty.
				if (!string.IsNullOrEmpty (subDirectory))
					data = LoadDataFromResources<T> (subDirectory, fileName);
				else
					data = LoadDataFromResources<T> (fileName);
			}

			return data;    
		}
	}
}
