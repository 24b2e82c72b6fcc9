/*
 * Network message event built from a command number, a stamp and a raw byte body, with the command
 * as its event type so dispatchers route by command. The body is kept as a lowercase hex string,
 * and its JSON form is built on first read and cached until Init or Clear resets it.
 */
using System;
using System.Collections.Generic;
using MsgPack;
using AlvaNia.Json;

namespace AlvaNia.Events{
    public class NetDataEvent:Event{
		public string body_str=string.Empty;
		private JsonData _body;
		private int _stamp;
		private int _cmd;
		
		public NetDataEvent(){}
        
        public NetDataEvent Init(int cmd, int stamp, byte[] body)
		{
			// The command becomes at least four uppercase hex digits, e.g. 26 becomes "001A".
			type=cmd.ToString("X4");
			
			_cmd = cmd;
            _stamp = stamp;
			
			if(body==null){
				body_str=string.Empty;
				_body=null;
			}else{
				// BitConverter gives "0A-FF" for bytes 0x0A,0xFF; dropping dashes and lowercasing
				// yields "0aff".
				body_str=BitConverter.ToString(body,0).Replace("-",string.Empty).ToLower();
				_body=null;
			}
			
			return this;
		}
		
		public int cmd
        { 
            get { return _cmd; }
        }
        
        public int stamp
        { 
            get { return _stamp; }
        }
		
		public JsonData body  
        { 
            get { 
                if(_body==null){
					_body = JsonData.ToJsonObject(body_str);
				}
				return _body; 
			}
        }
		
		public bool isError
        { 
            get { return body!=null?_body.HasKey("errMsg"):false; }
        }
		
		public string errMsg
        { 
            get { return isError?_body["errMsg"].ToString():null; }
        }
		
		/// <summary>
		/// Recursively turns MessagePack arrays into object arrays and maps into string-keyed
		/// dictionaries; two keys with the same string form make Add throw.
		/// </summary>
		public object Convert(MessagePackObject ob){
			if (ob.IsArray || ob.IsList) {
				IList<MessagePackObject> list = ob.AsList ();
				List<object> l = new List<object> ();
				for(int i=0;i<list.Count;i++){
					l.Add(Convert(list[i]));
				}
				return l.ToArray();
			} else if (ob.IsMap || ob.IsDictionary) {
				MessagePackObjectDictionary dic = ob.AsDictionary ();
				Dictionary<string,object> d = new Dictionary<string, object> ();
				foreach (KeyValuePair<MessagePackObject, MessagePackObject> kp in dic) {
					d.Add(kp.Key+"",Convert(kp.Value));
				}
				return d;
			}
			return ob.ToObject ();
		}
		
		public override void Clear ()
        {
            base.Clear();
            _body=null;
            body_str=null;
        }
    }
}
