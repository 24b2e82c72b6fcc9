/*
 * Base event that carries the type string dispatchers match on; Clear resets it.
 */
using UnityEngine;

namespace AlvaNia.Events{
	public class Event:IClear
	{
		public static string Event_Def="event_def";
		
		public string type;
		
		public Event(){}
		
		public Event(string type){
			this.type=type;
		}
		
		public virtual void Clear()
		{
			type=null;
		}
	}
}
