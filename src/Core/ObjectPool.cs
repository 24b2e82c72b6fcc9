/*
 * Keeps a per-type stack of reusable objects: GetInstance pops the most recently returned object
 * or creates one with the parameterless constructor, and ReturnInstance clears an object and
 * pushes it back. Both look up or create the type's list under a lock on the shared dictionary,
 * then work on that list. The optional type argument lets a caller key the pool by a runtime type
 * other than T.
 */
using System;
using System.Collections.Generic;
using Core.Utilities;
using UnityEngine;


namespace Core{

	/// <summary>
	/// 需要池化的类继承接口 IClear 防止无法调用
	/// </summary>
	public class ObjectPool
	{
		public static int maxNum = 128;

		private static Dictionary<Type, List<object>> _pool = new Dictionary<Type, List<object>>();

		public static void ReturnInstance<T>(T o, Type type=null)where T:IClear {
			if(o == null){
				return;
			}
			if(type == null) {
				type = typeof(T);
			}
			o.Clear();
			List<object> list = null;
			lock (_pool){
				if(!_pool.TryGetValue(type, out list)){
					list = AddType(type) ;
				}
			}
			// Once a list holds more than maxNum objects, that is 129 or more, further returned
			// objects are dropped.
			if(list.Count > maxNum){
				return;
			}
			if(list.Contains(o)){
				Debug.LogError(string.Format("ReturnInstance Exists:type={0}", type));
				return;
			}
			lock (list){
				list.Add(o);
			}
		}

		private static List<object> AddType(Type type)
		{
			List<object> list = new List<object>();
			list.Capacity = maxNum;
			_pool.Add(type, list);
			return list;
		}

		public static T GetInstance<T>(Type type=null)where T:IClear
		{
			if(type == null) {
				type = typeof(T);
			}
			List<object> list = null;
			lock (_pool)
			{
				if(!_pool.TryGetValue(type, out list))
				{
					list = AddType(type);
				}
			}
			object obj;
			lock (list)
			{
				int num = list.Count;
				if(num > 0)
				{
					obj = list[num-1];
					list.RemoveAt(num-1);
				}
				else
				{
					obj = Activator.CreateInstance(type);
				}
			}
			return (T)obj;
		}

		public static void Clear(Type type)
		{
			List<object> list = null;
			lock (_pool)
			{
				if (_pool.TryGetValue(type, out list))
				{
					list.Clear();
					_pool.Remove(type);
				}
			}
		}

		public static void Clear(){
			IList<Type> list = new List<Type>(_pool.Keys);
			
			for(int i=list.Count - 1; i>=0; i--) {
				_pool[list[i]].Clear();
			}
			_pool.Clear();
		}
	}
}
