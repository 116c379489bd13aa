// Stand-in for the Steam client (Steamworks.NET): no Steam runs here; the achievements that are set are kept in memory.
using System.Collections.Generic;

namespace Steamworks {
	public static class SteamUserStats {
		static readonly HashSet<string> achieved = new HashSet<string>();
		public static bool SetAchievement(string name) { achieved.Add(name); return true; }
		public static bool GetAchievement(string name, out bool isAchieved) { isAchieved = achieved.Contains(name); return true; }
		public static bool StoreStats() => true;
	}
}
