// Stand-in for the Steam client (Steamworks.NET): no Steam runs here; the achievements that are set are kept in memory
// and printed, as Steam would show them.
using System.Collections.Generic;

namespace Steamworks {
	public static class SteamUserStats {
		static readonly HashSet<string> achieved = new HashSet<string>();
		public static bool SetAchievement(string name) { if (achieved.Add(name)) UnityEngine.Debug.Log("Steam achievement: " + name); return true; }
		public static bool GetAchievement(string name, out bool isAchieved) { isAchieved = achieved.Contains(name); return true; }
		public static bool StoreStats() => true;
	}
}
