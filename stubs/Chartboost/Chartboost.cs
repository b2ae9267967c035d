// Stand-in for the Chartboost ad SDK: no ad network is reached. Caching a rewarded video makes one ready
// for that location at once, and showing it plays it to the end.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public enum CBImpressionError { Internal, NoAdFound }

	public class CBLocation
	{
		static Dictionary<string, CBLocation> locations = new Dictionary<string, CBLocation>();
		readonly string name;
		CBLocation(string name) { this.name = name; }

		public static CBLocation locationFromName(string name)
		{
			CBLocation location;
			if (!locations.TryGetValue(name, out location)) locations[name] = location = new CBLocation(name);
			return location;
		}

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		public static bool hasRewardedVideo(CBLocation location) { return cached.Contains(location); }

		public static void cacheRewardedVideo(CBLocation location)
		{
			cached.Add(location);
			if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!cached.Remove(location)) {
				if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
			} else if (didCompleteRewardedVideo != null) {
				didCompleteRewardedVideo(location, 1);
			}
		}
	}
}
