// Engine stand-in (not Unity): Debug writes each message as a line to stderr.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}
}
