/*
 * Keeps a list of handler delegates for each event type string and calls them when an event of
 * that type is dispatched. Each handler is registered once per type, can be removed singly or by
 * the object it belongs to, and is called in reverse order of registration.
 */
using System.Collections.Generic;

namespace AlvaNia.Events{
    public class EventDispatcher{
        
        public delegate void OnEventHandler(Event evt);
        
        private Dictionary<string,List<OnEventHandler>> _listeners=new Dictionary<string,List<OnEventHandler>>();
        
        public EventDispatcher(){
            
        }
        
        /// <summary>
        /// The list for a type is created on first registration and stays in the dictionary even
        /// after all its handlers are removed; a delegate equal to one already listed is ignored.
        /// </summary>
        public void AddEventListener(string type,OnEventHandler handler){
            List<OnEventHandler> handlers;
            if(_listeners.ContainsKey(type)){
                handlers= _listeners[type];
            }else{
                handlers=new List<OnEventHandler>();
                _listeners.Add(type,handlers);
            }
            
            for (int i = handlers.Count-1; i >=0 ; i--)
            {
                if(handlers[i]==handler){
                    return;
                }
            }
            
            handlers.Add(handler);
            
        }
        
        /// <summary>
        /// Removes every handler, under all types, whose Target is the given object; handlers of
        /// static methods have a null Target.
        /// </summary>
        public void RemoveEventListener(object target){
            foreach (KeyValuePair<string, List<OnEventHandler>> l in _listeners)
            {
                List<OnEventHandler> handlers=l.Value;
                for (int i = handlers.Count-1; i >=0 ; i--)
                {
                    if(handlers[i].Target==target){
                        handlers.RemoveAt(i);
                    }
                }
            }
        }
        
        public void RemoveEventListener(string type,OnEventHandler handler){
            if(_listeners.ContainsKey(type)){
                List<OnEventHandler> handlers=_listeners[type];
                for (int i = handlers.Count-1; i >=0 ; i--)
                {
                    if(handlers[i]==handler){
                        handlers.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        
        public virtual void RemoveAllListener(){
            _listeners.Clear();
        }
        
        public virtual void DispatchEvent(Event evt){
            if(evt != null && _listeners.ContainsKey(evt.type)){
                List<OnEventHandler> handlers= _listeners[evt.type];
                // Going from the end calls the newest handler first; the bound check skips indexes
                // left past the end when a handler removes listeners, e.g. of three handlers, if
                // index 2 removes two, index 1 is skipped.
                for (int i = handlers.Count-1; i >=0 ; i--)
                {
                    if(i < handlers.Count)
                        handlers[i](evt);
                }
            }
        }
    }
}
