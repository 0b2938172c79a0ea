/*
 * Sends log messages to Unity's console through one private Output step, which drops everything
 * while Disabled is set. When DeepDebugger is set, Output also prefixes each message with the
 * caller's class and method, found by walking the stack. Each public Log, LogFormat and
 * LogException overload turns its input into a string and passes it to Output with a severity and
 * an optional context object. ShowDialog instead formats a message into a dialog, and does so only
 * in debug builds.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using WELRENIX.Input;
using WELRENIX.GameData.Serializables;

using UnityEngine;

using Debug = UnityEngine.Debug;

namespace WELRENIX
{
	public abstract class Debugger
	{
		/// <summary>
		/// Only Normal, Warning and Error select their own Unity call; Info and Debug fall to the
		/// default branch and log as Normal.
		/// </summary>
		public enum Severity
		{
			Normal = 0,
			Warning,
			Error,
			Info,
			Debug
		}

		public static bool Disabled { get; set; }
		public static bool DeepDebugger { get; set; }

		private static string GetCallingClassAndMethod()
		{
			// Frame 0 is this method, frame 1 is Output and frame 2 is the public logging method,
			// so frame 3 is the code that called the logger; a call path of any other depth would
			// name the wrong frame.
			var frame = new StackTrace( false ).GetFrame( 3 );
			var method = frame.GetMethod();

			return string.Format( "{0}::{1} - ", method.ReflectedType.Name, method.Name );
		}

		private static void Output( Severity level, string str, UnityEngine.Object obj )
		{
			if( Disabled )
				return;

			string header = DeepDebugger ? GetCallingClassAndMethod() : string.Empty;

			string message = header + str;

			switch (level)
			{
				default:
				case Severity.Normal:
					Debug.Log( message, obj );
					break;

				case Severity.Warning:
					Debug.LogWarning( message, obj );
					break;

				case Severity.Error:
					Debug.LogError( message, obj );
					break;
			}
		}
		
		public static void Log( object obj )
		{
			Output( Severity.Normal, obj.ToString(), null );
		}

		public static void Log( Severity level, object obj )
		{
			Output( level, obj.ToString(), null );
		}

		public static void Log( Severity level, object obj, UnityEngine.Object context )
		{
			Output( level, obj.ToString(), context );
		}

		public static void LogFormat( Severity level, string format, params object[] parameters )
		{
			try 
			{
				string str = string.Format( format, parameters );
				Output( level, str, null );
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public static void LogFormat( Severity level, UnityEngine.Object context, string format, params object[] parameters )
		{
			try 
			{
				string str = string.Format( format, parameters );
				Output( level, str, context );
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		
		public static void LogException( Exception e )
		{
			Output( Severity.Error, e.Message, null );
		}

		public static void LogException( Exception e, UnityEngine.Object context )
		{
			Output( Severity.Error, e.Message, context );
		}

		public static void ShowDialog ( string title, string format, params object[] parameters )
		{
			if( Debug.isDebugBuild )
			{
				try 
				{
					string msg = string.Format( format, parameters );

					var dlg = new ShowMessageDialog()
					{
						Title = title,
						Message = msg
					};

					dlg.Execute( new InteractionData( null, null, CommandType.None, null ) );
				}
			catch (Exception e)
				{
					throw e;
				}

			}
		}

	} // End class Debugger
} // End namespace WELRENIX
