// Stand-in for the Unity engine, not Unity itself: only the members this project's code calls.
using System;

namespace UnityEngine
{
	public class MonoBehaviour
	{
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// min 包含，max 不包含
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
