using System.Collections.Generic;
using UnityEngine;

namespace Core.Utilities {

	/// <summary>
	/// 资源池:AssetMgr 之上的资源获取与回收
	/// 资源以 "目录/名字" 为键,每次获取在 AssetMgr 中计一次引用,Recycle 释放一次
	/// 回收的实例按键放入池中,再次 Get 时取出;池中闲置超过 poolTime 秒的实例在 Step 中销毁
	/// </summary>
	public static class Resourcer {
		public static float poolTime = 60f;

		private class PoolItem
		{
			public GameObject go;
			public float time;
		}

		private static Dictionary<string, List<PoolItem>> _pools = new Dictionary<string, List<PoolItem>>();
		private static Dictionary<GameObject, string> _instances = new Dictionary<GameObject, string>();
		private static GameObject _poolRoot;

		private static Transform poolRoot
		{
			get
			{
				if (_poolRoot == null)
				{
					_poolRoot = new GameObject("ResourcerPool");
					_poolRoot.SetActive(false);
					Object.DontDestroyOnLoad(_poolRoot);
				}
				return _poolRoot.transform;
			}
		}

		public static GameObject Get(string dir, string name)
		{
			return Get(dir, name, null);
		}

		/// <summary>
		/// An instance of the prefab dir/name under parent, from the pool when one is there; null
		/// when the prefab can't be loaded.
		/// </summary>
		public static GameObject Get(string dir, string name, Transform parent)
		{
			string key = string.Format("{0}/{1}", dir, name);
			GameObject go = null;
			List<PoolItem> pool;
			if (_pools.TryGetValue(key, out pool) && pool.Count > 0)
			{
				go = pool[pool.Count - 1].go;
				pool.RemoveAt(pool.Count - 1);
			}
			else
			{
				GameObject prefab = GetAsset<GameObject>(key);
				if (prefab == null)
					return null;
				go = Object.Instantiate(prefab) as GameObject;
				go.name = name;
				_instances.Add(go, key);
			}
			go.transform.SetParent(parent, false);
			go.SetActive(true);
			return go;
		}

		/// <summary>
		/// An instance of an already loaded prefab; Recycle destroys it.
		/// </summary>
		public static GameObject Clone(GameObject prefab, Transform parent)
		{
			GameObject go = Object.Instantiate(prefab) as GameObject;
			go.name = prefab.name;
			go.transform.SetParent(parent, false);
			go.SetActive(true);
			return go;
		}

		/// <summary>
		/// From AssetMgr; what it can't find (the boot UI before the first-run copy) comes from
		/// Resources.
		/// </summary>
		public static T GetAsset<T>(string path) where T : Object
		{
			T asset = AssetMgr.instance.GetAsset<T>(path, AssetConst.GetAssetType(path));
			return asset != null ? asset : Resources.Load<T>(path);
		}

		public static Texture GetTexture(string dir, string name)
		{
			return GetAsset<Texture>(string.Format("{0}/{1}", dir, name));
		}

		public static Material GetMaterial(string path)
		{
			return GetAsset<Material>(path);
		}

		public static Shader GetShader(string path)
		{
			return GetAsset<Shader>(path);
		}

		/// <summary>
		/// The clip animDir/type/Animation/name.
		/// </summary>
		public static AnimationClip GetAnim(string type, string name, string animDir)
		{
			return GetAsset<AnimationClip>(string.Format("{0}/{1}/Animation/{2}", animDir, type, name));
		}

		/// <summary>
		/// The bytes of the text asset dir/name, or null; the asset is released at once.
		/// </summary>
		public static byte[] GetBytes(string dir, string name)
		{
			return ReadBytes(string.Format("{0}/{1}", dir, name));
		}

		/// <summary>
		/// A Lua file by the loader's name ("Main.lua", "Common/Global.lua") or a require name
		/// ("Common.Global"), under dir (ending with "/").
		/// </summary>
		public static byte[] GetLua(string dir, string fileName)
		{
			if (fileName.EndsWith(".lua"))
				fileName = fileName.Substring(0, fileName.Length - 4);
			return ReadBytes(dir + fileName.Replace('.', '/'));
		}

		/// <summary>
		/// Releases one reference of the asset at key.
		/// </summary>
		public static void Recycle(string key)
		{
			AssetMgr.instance.UnLoadAsset(key, true, 1);
		}

		/// <summary>
		/// An instance from Get goes back to its pool when canPool, else it is destroyed and its
		/// prefab released; any other object is destroyed.
		/// </summary>
		public static void Recycle(GameObject go, bool canPool)
		{
			if (go == null)
				return;
			string key;
			if (!_instances.TryGetValue(go, out key))
			{
				Object.Destroy(go);
				return;
			}
			if (canPool)
			{
				go.transform.SetParent(poolRoot, false);
				List<PoolItem> pool;
				if (!_pools.TryGetValue(key, out pool))
				{
					pool = new List<PoolItem>();
					_pools.Add(key, pool);
				}
				pool.Add(new PoolItem { go = go, time = Time.realtimeSinceStartup });
			}
			else
			{
				Destroy(go, key);
			}
		}

		/// <summary>
		/// Destroys the instances that stayed in their pool longer than poolTime.
		/// </summary>
		public static void Step()
		{
			float now = Time.realtimeSinceStartup;
			foreach (KeyValuePair<string, List<PoolItem>> kv in _pools)
			{
				List<PoolItem> pool = kv.Value;
				for (int i = pool.Count - 1; i >= 0; i--)
				{
					if (now - pool[i].time > poolTime)
					{
						Destroy(pool[i].go, kv.Key);
						pool.RemoveAt(i);
					}
				}
			}
		}

		public static void Clear()
		{
			foreach (KeyValuePair<string, List<PoolItem>> kv in _pools)
			{
				foreach (PoolItem item in kv.Value)
					Destroy(item.go, kv.Key);
			}
			_pools.Clear();
			_instances.Clear();
		}

		private static byte[] ReadBytes(string key)
		{
			TextAsset text = GetAsset<TextAsset>(key);
			if (text == null)
				return null;
			byte[] bytes = text.bytes;
			Recycle(key);
			return bytes;
		}

		private static void Destroy(GameObject go, string key)
		{
			_instances.Remove(go);
			Object.Destroy(go);
			Recycle(key);
		}
	}
}
