/*
 * Stores lists of text variants under string ids, filled from a MessageContainer or by AddMessage,
 * and returns a random variant on request. GetMessage also swaps the placeholder "#1" for a target
 * name through ReplaceNouns. ReplaceNouns adds "the" before common nouns, capitalizes at the start
 * of a sentence and keeps a preceding colour tag. The public constants are ids for these lists,
 * and GetCommandString builds ids from command names.
 */
using UnityEngine;

using WELRENIX.GameData.Serializables;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace WELRENIX.Utility
{
	public class DefaultStringGenerator
	{
		public static string OPEN_ALREADY = "def_openal";
		public static string CLOSE_ALREADY = "def_closeal";
		public static string OPEN_CANT = "def_openno";
		public static string OPEN_LOCKED = "def_openLck";
		public static string CLOSE_CANT = "def_closeno";
		public static string EAT_CANT = "def_eatno";
		public static string TAKE_CANT = "def_takeno";
		public static string GO_CANT = "def_gono";
		public static string SPEAK_CANT = "def_speakno";
		public static string HIT_CANT = "def_hitno";
		public static string USE_NO = "def_useno";
		public static string USE_START = "def_usestart";
		public static string GAME_SAVED = "def_gamesaved";
		public static string EQUIP_CANT = "def_equipno";
		public static string UNEQUIP_CANT = "def_unequipno";
		public static string QUICKSAVE_CANT_IRONMAN = "def_quicksave_ironman";
		public static string QUICKLOAD_CANT_IRONMAN = "def_quickload_ironman";

		private static DefaultStringGenerator m_instance = null;
		public static DefaultStringGenerator Instance 
		{
			get
			{ 
				if( m_instance == null )
				{
					m_instance = new DefaultStringGenerator();
				}

				return m_instance;
			}
		}

		/// <summary>
		/// Each id owns a list of variants. A new id stores the list passed to AddMessage itself,
		/// so later changes the caller makes to that list show up here.
		/// </summary>
		private Dictionary<string, List<string>> m_messageCollections;
		private DefaultStringGenerator()
		{
			m_messageCollections = new Dictionary<string, List<string>>();
		}

		public static string ReplaceNouns( string originalMessage, string replaceWhat, string replaceWith, bool properNoun )
		{
			// Equal strings would leave the text unchanged; this check also stops the loop below
			// from repeating forever when both are the same non-empty string.
			if( replaceWhat == replaceWith )
			{
				return originalMessage;
			}

			string msg = originalMessage;

			if( !string.IsNullOrEmpty( replaceWhat ) && msg.Contains( replaceWhat ) && !string.IsNullOrEmpty( replaceWith ) )
			{
				char[] sentenceEnds = new char[] {'.', '!', '?', ';'};

				while( msg.Contains( replaceWhat ) )
				{
					int start = msg.IndexOf( replaceWhat );

					string prefix = msg.Substring( 0, start );

					string color = "";
					// A tag of exactly eight characters (a bracket, six hex digits and a bracket)
					// right before the noun is taken as its colour, so it stays attached to the
					// replacement.
					if( prefix.Length >= 8 )
					{
						string sub = prefix.Substring( prefix.Length - 8, 8 );
						
						if( Regex.IsMatch( sub, @"\[[0-9a-fA-F]{6}]" ) )
						{
							color = sub;
						}
					}

					string trimmedPrefix = prefix.Remove( prefix.Length - color.Length ).Trim( new char[] {' '} );
					// The noun starts a sentence when only spaces come before it and its colour tag,
					// or when that text ends in one of . ! ? ; — e.g. "Done. X" gives true.
					bool startOfSentence = string.IsNullOrEmpty( trimmedPrefix ) || 
											trimmedPrefix.LastIndexOfAny( sentenceEnds ) == trimmedPrefix.Length - 1;
					
					// The tag is removed along with the noun and put back inside the replacement,
					// after any article. For example, "[ff0000]#1 is here." with "door", not
					// proper, has only the tag before the noun, so it counts as the start of a
					// sentence and yields "The [ff0000]door is here."
					msg = msg.Remove( start - color.Length, replaceWhat.Length + color.Length );

					string replacementString = replaceWith;
					if( properNoun )
					{
						if( startOfSentence )
						{
							// Only the first character is uppercased, so "north" becomes "North"
							// and the rest keeps its case.
							if( replacementString.Length == 1 ) replacementString = char.ToUpper( replacementString[0] ).ToString();
							else replacementString = char.ToUpper( replacementString[0] ) + replacementString.Substring( 1 );
						}

						replacementString = color + replacementString;
					}
					else 
					{
						replacementString = color + replacementString;
						
						if(startOfSentence)
							replacementString = "The " + replacementString;
						else
							replacementString = "the " + replacementString;
					}

					msg = msg.Insert(start - color.Length, replacementString);
				}
			}

			return msg;
		}

		public void Initialize(MessageContainer messages)
		{
			List<string> temp;
			foreach(Message m in messages.Messages)
			{
				temp = new List<string>();
				foreach(string s in m.text)
				{
					temp.Add(s);
				}
				AddMessage(m.Case, temp);
			}
		}

		public void AddMessage( string id, List<string> messages )
		{
			List<string> temp;

			// An existing id gets the new variants appended, so loading the same container twice
			// duplicates every variant.
			if( m_messageCollections.TryGetValue( id, out temp ) )
			{
				foreach( var msg in messages )
					m_messageCollections[ id ].Add( msg );
			}
			else
				m_messageCollections.Add( id, messages );
		}

		public void AddMessage( string id, string message )
		{
			List<string> temp;

			if( !m_messageCollections.TryGetValue( id, out temp ) )
			{
				temp = new List<string>();
				temp.Add( message );
				m_messageCollections.Add( id, temp );
			}
			else
				m_messageCollections[ id ].Add( message );
		}


		/// <summary>
		/// Returns an empty string for an unknown id or an empty list; "#1" in the message stands
		/// for targetName.
		/// </summary>
		public string GetMessage( string id, string targetName )
		{
			List<string> messages;
			// Random.Range with integer bounds excludes the upper bound, so the index runs from 0
			// to Count - 1.
			if( !m_messageCollections.TryGetValue( id, out messages ) || messages == null || messages.Count == 0 ) return "";
			else return ReplaceNouns( messages[ Random.Range( 0, messages.Count ) ], "#1", targetName, false );
		}

		public string GetMessage( string id, string targetName, string secondary )
		{
			List<string> messages;
			// Returns a random variant as stored, without replacing "#1".
			if( !m_messageCollections.TryGetValue( id, out messages ) || messages == null || messages.Count == 0 ) return "";
			else return messages[ Random.Range( 0, messages.Count ) ];
		}

		public string GetCommandString( string commandName )
		{
			// Ids are lowercase, so the command name "Open" looks up "def_command_open"; the empty
			// target name leaves any "#1" in the text in place.
			return GetMessage( "def_command_" + commandName.ToLower(), "" );
		}

		public string GetCommandString( Input.CommandType type )
		{
			return GetCommandString( type.ToString() );
		}

	} // End class DefaultStringGenerator
} // End namespace WELRENIX.Utility
