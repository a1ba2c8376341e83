// Stand-in for the engine's Debug: every entry is kept and handed to whoever listens (the host prints them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static readonly List<KeyValuePair<LogType, string>> entries = new List<KeyValuePair<LogType, string>>();
		public static event Action<LogType, string> logged;

		static void Add(LogType type, string text)
		{
			entries.Add(new KeyValuePair<LogType, string>(type, text));
			if (logged != null) logged(type, text);
		}

		public static void Log(object message) { Add(LogType.Log, message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The context is ignored here, while Unity uses it to link the entry to that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Add(LogType.Warning, "" + message); }
		public static void LogError(object message) { Add(LogType.Error, "" + message); }
		public static void LogException(Exception e) { Add(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}
}
