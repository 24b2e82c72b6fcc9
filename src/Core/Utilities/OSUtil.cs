/*
 * Static helpers that run a garbage collection and unload unused Unity assets, and report whether
 * the network, or a local-area network, is reachable.
 */
using UnityEngine;

namespace Core.Utilities {

	public class OSUtil {
		public static void ClearMemory()
		{
			System.GC.Collect ();
			Resources.UnloadUnusedAssets ();
		}
		public static bool NetAvailable {
			get {
				return Application.internetReachability != NetworkReachability.NotReachable;
			}
		}
		public static bool IsWifi {
			get {
				return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}
	}
}
