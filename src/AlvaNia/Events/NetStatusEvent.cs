/*
 * Connection status event whose type is one of the constants for the main connection or the scene
 * connection, with an optional message text.
 */
using AlvaNia.Json;

namespace AlvaNia.Events{
	public class NetStatusEvent:Event
	{
		public static string EVENT_CONNECTION_SUCCEED = "event_connection_succeed";
		public static string EVENT_RECONNECTION_SUCCEED = "event_reconnection_succeed";
		
		public static string EVENT_CONNECTION_FAIL = "event_connection_fail";
		public static string EVENT_CONNECTION_TIMEOUT = "event_connection_timeout";
		public static string EVENT_DISCONNECT = "event_disconnect";
		
		public static string EVENT_SCENE_CONNECTION_SUCCEED = "event_scene_connection_succeed";
		public static string EVENT_SCENE_RECONNECTION_SUCCEED = "event_scene_reconnection_succeed";
		
		public static string EVENT_SCENE_CONNECTION_FAIL = "event_scene_connection_fail";
		public static string EVENT_SCENE_CONNECTION_TIMEOUT = "event_scene_connection_timeout";
		public static string EVENT_SCENE_DISCONNECT = "event_scene_disconnect";
		
		public string message;
		
		public NetStatusEvent(){}
		
		/// <summary>
		/// Returns the same instance so setup can be chained; this overload leaves any earlier
		/// message in place.
		/// </summary>
		public NetStatusEvent Init(string type){
			this.type=type;
			return this;
		}
		
		public NetStatusEvent Init(string type,string msg){
			this.type=type;
			this.message=msg;
			return this;
		}
	}
}
