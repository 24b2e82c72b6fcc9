/*
 * Static helpers for Unity and NGUI scenes. They look up child components by type name, parent and
 * place transforms, load and recycle UI prefabs, effects and textures through Resourcer, and
 * project world positions into UI camera space. They also drive shader properties, particle
 * systems, render queues and widget sizes. The Component overloads unwrap to the GameObject
 * versions, and the name-based lookups compare each component's short runtime type name with the
 * given string. The static constructor fills the name-to-type table that GetComponent uses to add
 * a missing component, and sets the path format used by RecycleTexture.
 */
using UnityEngine;
using Core.Common;
using System;
using System.Collections.Generic;
namespace Core.Utilities
{
public class UIUtil
{

	/// <summary>
	/// Maps a type-name string to a concrete Type, so GetComponent(GameObject, string) can add a
	/// component that the string lookup did not find. Names absent from this table are never added.
	/// </summary>
	static private IDictionary<string, Type> _crossType;
	
	/// <summary>
	/// As a static constructor, it runs once before any member of the class is used, so the table
	/// and textureFormat are always ready.
	/// </summary>
	static UIUtil()
	{
		_crossType = new Dictionary<string, Type>
		{
			{ "UILabel", typeof(UILabel) },
			{ "UISprite", typeof(UISprite) },
			{ "UIButton", typeof(UIButton) },
			{ "UIToggle", typeof(UIToggle) },
			{ "UITexture", typeof(UITexture) },
			{ "UIInput", typeof(UIInput) },
			{ "UIScrollView", typeof(UIScrollView) },
			{ "UISlider", typeof(UISlider) },
			{ "UIScrollBar", typeof(UIScrollBar) },
			{ "UIPlayTween", typeof(UIPlayTween) },
			{ "UITable", typeof(UITable) },
			{ "Text", typeof(UnityEngine.UI.Text) },
			{ "Image", typeof(UnityEngine.UI.Image) },
			{ "Button", typeof(UnityEngine.UI.Button) },
			{ "Transform", typeof(UnityEngine.Transform) },
			{ "AsynPhalanx", typeof(AsynPhalanx) },
			{ "LuaUIEventListener",typeof(LuaUIEventListener)},
			{ "MyUICenterOnChild",typeof(MyUICenterOnChild)},
			{ "BoxCollider",typeof(BoxCollider)},
			{ "Avtar",typeof(Avtar)},
			{ "UITextList",typeof(UITextList)},
			{ "MeshFilter",typeof(MeshFilter)},
			{ "MeshRenderer",typeof(MeshRenderer)},
			{ "Animator",typeof(Animator)},
			{ "BecameVisible",typeof(BecameVisible)},
		};

		// Used by RecycleTexture: a name such as "icon" becomes "Texture/icon", the same folder
		// name that GetTexture passes to Resourcer.
		textureFormat = "Texture/{0}";
	}

	#region 基础获取组件
	/// <summary>
	/// 获取一个父物体下面的一串组件
	/// </summary>
	/// <param name="parent">父物体</param>
	/// <param name="component">组建名字</param>
	/// <param name="prefix">子物体名字中的变化前缀</param>
	/// <param name="minIndex">最小序号</param>
	/// <param name="maxIndex">最大序号</param>
	static public Component[] GetChildrenByName(Component parent, string component, string prefix, int minIndex, int maxIndex)
	{
		// The Component overloads in this region only forward to the GameObject versions below, so
		// null and deep-search behavior is defined there.
		return GetChildrenByName(parent.gameObject, component, prefix, minIndex, maxIndex);
	}
	
	static public Component[] GetChildrenByName(Component parent, string component, string prefix, int minIndex, int maxIndex, bool deep)
	{
		return GetChildrenByName(parent.gameObject, component, prefix, minIndex, maxIndex, deep);
	}
	
	static public Component[] GetChildrenByName(Component parent, string component, params string[] names)
	{
		return GetChildrenByName(parent.gameObject, component, names);
	}
	static public Component[] GetChildrenByName(Component parent, string component, bool deep, params string[] names)
	{
		return GetChildrenByName(parent.gameObject, component, deep, names);
	}
	
	static public Transform GetChildByName(Component parent, string name)
	{
		return parent.transform.Find(name);
	}
	
	static public Component GetChildByName(Component parent, string component, string name)
	{
		return GetChildByName(parent.gameObject, component, name);
	}
	
	static public Component GetChildByName(Component parent, string component, string name, bool deep)
	{
		return GetChildByName(parent.gameObject, component, name, deep);
	}
	
	static public Component[] GetComponents(Component it, string component)
	{
		return GetComponents(it.gameObject, component);
	}
	
	static public Component[] GetComponentsInChildren(Component it, string component)
	{
		return GetComponentsInChildren(it.gameObject, component);
	}
	#endregion
	#region 方法实现
	static public Component[] GetChildrenByName(GameObject go, string component, string prefix, int minIndex, int maxIndex)
	{
		// An inverted range logs an error and returns null rather than an empty array, so callers
		// must null-check the result.
		if (minIndex > maxIndex)
		{
			Debug.LogError("[UIUtil - GetChildrenByName] minIndex is upper than maxIndex.");
			return null;
		}
		// Example: prefix "Item", min 2, max 4 gives an array of 4-2+1 = 3 names, Item2, Item3 and
		// Item4, with index i stored in slot i-minIndex.
		string[] names = new string[maxIndex - minIndex + 1];
		for (int i = minIndex; i <= maxIndex; i++)
		{
			names[i - minIndex] = prefix + i.ToString();
		}
		return GetChildrenByName(go, component, names);
	}
	
	static public Component[] GetChildrenByName(GameObject go, string component, string prefix, int minIndex, int maxIndex, bool deep)
	{
		if (minIndex > maxIndex)
		{
			Debug.LogError("[UIUtil - GetChildrenByName] minIndex is upper than maxIndex.");
			return null;
		}
		string[] names = new string[maxIndex - minIndex + 1];
		for (int i = minIndex; i <= maxIndex; i++)
		{
			names[i - minIndex] = prefix + i.ToString();
		}
		// Same name generation as the overload above, but it hands off to the lookup that honors
		// deep.
		return GetChildrenByName(go, component, deep, names);
	}
	
	static public Component[] GetChildrenByName(GameObject go, string component, params string[] names)
	{
		// One slot per name, in the same order. A missing child or component leaves null in its
		// slot, so the length always equals names.Length.
		Component[] ret = new Component[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			ret[i] = GetChildByName(go, component, names[i]);
		}
		return ret;
	}
	
	/// <summary>
	/// 获取一个父物体下面的一串组件
	/// </summary>
	/// <param name="go">父物体</param>
	/// <param name="component">组建名字</param>
	/// <param name="deep">是否在所有子物体中找</param>
	/// <param name="names">子物体名字</param>
	static public Component[] GetChildrenByName(GameObject go, string component, bool deep, params string[] names)
	{
		if (!deep)
			return GetChildrenByName(go, component, names);
		
		// The true argument includes inactive objects. The root object's own components are tested
		// as well.
		Component[] objs = go.GetComponentsInChildren<Component>(true);
		// Unlike the shallow path, the result is not aligned with names. It holds every match in
		// hierarchy order, so it can be shorter or longer than names when children are missing or
		// share a name. Types are compared by GetType().Name, so a derived type does not match its
		// base type's name.
		return Array.FindAll(objs, it => System.Array.IndexOf(names, it.name) >= 0 && it.GetType().Name == component);
	}
	
	/// <summary>
	/// 根据名字获取子物体transform
	/// </summary>
	static public Transform GetChildByName(GameObject go, string name)
	{
		// Transform.Find looks only at direct children unless the name is a slash-separated path.
		return go.transform.Find(name);
	}

	/// <summary>
	/// 获取游戏物体上的组件
	/// </summary>
	static public Component GetChildByName(GameObject go, string component, string name)
	{
		Transform child = go.transform.Find(name);
		// Uses Unity's string-based GetComponent, so the same type-name string works here as in
		// the deep search.
		return child != null ? child.GetComponent(component) : null;
	}
	
	/// <summary>
	/// 获取子物体某个类型的组件
	/// </summary>
	/// <param name="go">父物体</param>
	/// <param name="component">类型</param>
	/// <param name="name">子物体名</param>
	/// <param name="deep">是否向内递归</param>
	static public Component GetChildByName(GameObject go, string component, string name, bool deep)
	{
		if (!deep)
			return GetChildByName(go, component, name);
		
		Component[] objs = go.GetComponentsInChildren<Component>(true);
		// Returns the first component, in GetComponentsInChildren order, whose exact type name and
		// object name both match, or null. This covers the root and inactive objects.
		return Array.Find(objs, it => it.GetType().Name == component && it.name == name);
	}
	
	/// <summary>
	/// 获取组件上的指定类型的组件序列
	/// </summary>
	static public Component[] GetComponents(GameObject go, string component)
	{
		Component[] objs = go.GetComponents<Component>();
		// Filters by exact type name only, on this object alone.
		return Array.FindAll(objs, it => it.GetType().Name == component);
	}
	
	/// <summary>
	/// 获取组件上的指定类型的组件序列(递归子组件)
	/// </summary>
	static public Component[] GetComponentsInChildren(GameObject go, string component)
	{
		Component[] objs = go.GetComponentsInChildren<Component>(true);
		// Same filter as GetComponents, but over the whole subtree, including inactive objects.
		return Array.FindAll(objs, it => it.GetType().Name == component);
	}
	
	static public Component GetChildInComponents(Component[] components, string name)
	{
		// Matches on the owning GameObject's name and returns the first hit, or null.
		return Array.Find(components, it => it.name == name);
	}
	#endregion


	static public void AddChild(Transform parent, Transform child)
	{
		// Assigning parent alone keeps the world pose. The three resets below put the child at the
		// parent's origin with identity rotation and unit scale.
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
		
		// Lets NGUI widgets under the child refresh their cached parent and panel after the
		// reparent.
		NGUITools.MarkParentAsChanged(child.gameObject);
	}

	static public void AddChild(Transform parent, Transform child, int x, int y, int z)
	{
		child.parent = parent;
		// This overload sets an explicit local position and does not call MarkParentAsChanged.
		child.localPosition = new Vector3(x,y,z);
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}


	#region UI 操作
	/// <summary>
	/// UI 通过资源池获取 
	/// </summary>
	/// <param name="name">RESOURCES/GUI/name</param>
	static public GameObject GetUIGameObject(string name)
	{
		// Loads from the "GUI" folder and parents the result under the scene's 2D UI layer.
		return Resourcer.Get("GUI",name,Scene.instance.uiLayer2D);
	}

	static public GameObject GetUIGameObject(string name, Transform parent)
	{
		return Resourcer.Get("GUI", name, parent);
	}



	static public Texture2D GetTexture(string name)
	{
		return Resourcer.GetTexture("Texture",name) as Texture2D;
	}

	static string textureFormat;
	static public void RecycleTexture(string name)
	{
		Resourcer.Recycle(string.Format(textureFormat, name));
	}

	static public LuaPanel GetUI(string name)
	{
		// Returns null when loading fails. Otherwise it guarantees a LuaPanel on the loaded root,
		// adding one if needed.
		GameObject go = GetUIGameObject(name);

		if (go != null)
		{
			LuaPanel panel = go.GetComponent<LuaPanel>();
			if (panel == null)
			{
				panel = go.AddComponent<LuaPanel>();
			}
			return panel;
		}
		return null;
	}

	static public void RecycleUI(GameObject go)
	{
		// OnRecycle runs before the object is handed back to Resourcer.
		LuaPanel panel = go.GetComponent<LuaPanel>();

		if (panel != null)
		{
			//调用UI自定义的回收前操作（该操作不再执行脚本的Recycle，只会执行引擎的回收）
			panel.OnRecycle();
		}

		// The object is passed as poolable only when it has a LuaPanel whose canPool is true.
		Resourcer.Recycle(go, panel != null && panel.canPool);
	}

	static public Vector3 WorldToUI(Vector3 val)
	{
		//3D space coordinate convert to UIRoot
		Vector3 pos = val;
		// If either camera is missing, the input comes back unchanged, still in world space.
		if (Scene.instance.mainCamera && Scene.instance.uiCamera2D)
		{
			// World goes to screen pixels through the main camera, then back to world coordinates
			// through the UI camera. Zeroing z flattens the point onto the UI plane.
			pos = Scene.instance.mainCamera.WorldToScreenPoint(pos);
			pos = Scene.instance.uiCamera2D.ScreenToWorldPoint(pos);
			pos.z = 0.0f;
		}
		return pos;
	}

	static public Vector3 WorldToView(Vector3 val)
	{
		//3D space coordinate convert to ViewPort
		Vector3 pos = val;
		// The check still requires both cameras. The result is in viewport units, where 0..1 spans
		// the main camera's view.
		if (Scene.instance.mainCamera && Scene.instance.uiCamera2D)
		{
			pos = Scene.instance.mainCamera.WorldToViewportPoint(pos);
			pos.z = 0.0f;
		}
		return pos;
	}

	static public void WorldToUI(Transform target, Transform source, float offY)
	{
		if (target == null || source == null) return;
		
		Vector3 val = source.position;
		// offY is added in world units before projection, for example to place a label above a
		// character's pivot.
		val.y += offY;
		
		target.position = WorldToUI(val);
	}

	static public Component GetComponent(Component it, string component)
	{
		return GetComponent(it.gameObject, component);
	}
	
	static public Component GetComponent(GameObject go, string component)
	{
		// The string lookup runs first. For example, a missing "UILabel" is added, while a missing
		// unknown name such as "Foo" yields null.
		Component com = go.GetComponent(component);
		if (com == null && _crossType.ContainsKey(component))
		{
			com = go.AddComponent(_crossType[component]) as Component;
		}
		
		return com;
	}
	#endregion



	static public void SetRoleAlpha(Transform transform, float value)
	{
		// Breadth-first walk: the list serves as a queue. The root's own renderer is never
		// visited, because only the children of each dequeued node are checked.
		List<Transform> children = new List<Transform>();
		int offset = 0;
		bool shouldTransparent = value > 0.5 ? true : false;
		children.Add(transform);
		// One block is reused for every renderer. GetPropertyBlock reloads each renderer's
		// existing overrides, so only _Color changes.
		MaterialPropertyBlock block = new MaterialPropertyBlock();
		Color rtcColor = Color.white;
		// RGB stays white; only alpha takes value.
		rtcColor.a = value;
		while (offset < children.Count)
		{
			// offset++ dequeues a node, and its children are appended to the list. The loop ends
			// once every appended node has been consumed.
			foreach (Transform child in children[offset++])
			{
				Renderer renderer = child.gameObject.renderer;
				if (renderer)
				{
					renderer.GetPropertyBlock(block);
					block.SetColor("_Color", rtcColor);
					renderer.SetPropertyBlock(block);
				}
				children.Add(child);
			}
		}
	}
	
	static public void SetMaterialUV(UITexture texture, float x, float y)
	{
		if (texture)
		{
			Rect rect = texture.uvRect;
			// Moves the UV offset to (x, y) and keeps the current UV width and height.
			texture.uvRect = new Rect(x, y, rect.width, rect.height);
		}
	}

	// 用于特效的淡入淡出
	static public void SetShaderFloat(GameObject go, float value)
	{
		if(go != null)
		{
			// Uses the "_Alpha" shader property for effect fade in and out.
			SetShaderFloat(go, "_Alpha", value);
		}
	}

	static public void SetShaderFloat(GameObject go, string key, float value)
	{
		// Without the true flag, inactive objects are skipped. When any skinned renderers exist,
		// only they are updated, and the root's plain renderer is ignored.
		SkinnedMeshRenderer[] skRenders = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		MaterialPropertyBlock block = new MaterialPropertyBlock();
		if (skRenders.Length > 0)
		{
			for (int i = 0; i < skRenders.Length; i++)
			{		
				skRenders[i].GetPropertyBlock(block);
				block.SetFloat(key, value);
				skRenders[i].SetPropertyBlock(block);
			}
		}
		else
		{
			// Reached only when no active skinned renderer exists. It then touches the root
			// object's renderer alone.
			if(go.renderer!=null && go.renderer.material!=null)
			{
				go.renderer.GetPropertyBlock(block);
				block.SetFloat(key, value);
				go.renderer.SetPropertyBlock(block);
			}           
		}
	}

	static public void SetShaderFloat(SkinnedMeshRenderer skRender, string key, float value)
	{
		if (skRender != null)
		{
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			skRender.GetPropertyBlock(block);
			block.SetFloat(key, value);
			skRender.SetPropertyBlock(block);
		}
	}

	static public void SetShaderFloat(MeshRenderer renderer, string key, float value)
	{
		if (renderer != null)
		{
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			renderer.GetPropertyBlock(block);
			block.SetFloat(key, value);
			renderer.SetPropertyBlock(block);
		}
	}

	static public void SetShaderFloat(Renderer renderer, string key, float value)
	{
		if (renderer != null)
		{
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			renderer.GetPropertyBlock(block);
			block.SetFloat(key, value);
			renderer.SetPropertyBlock(block);
		}
	}

	static public float GetParticleSystemLength(Transform transform)
	{
		// Returns -1 for an unknown length, which covers any Animator in the subtree, any enabled
		// looping system, and no enabled systems at all. Otherwise it returns the longest system's
		// time.
		Animator[] animators = transform.GetComponentsInChildren<Animator>();
		if (animators.Length > 0)
		{
			return -1;
		}
		ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
		float result = -1;

		foreach (ParticleSystem particleSystem in particleSystems)
		{
			if (particleSystem.enableEmission == true)
			{
				if (particleSystem.loop == true)
				{
					return -1;
				}

				float nMaxTime = 0;
				// Example: delay 0.5, lifetime 1, duration 2. With emission rate 0 this gives
				// 0.5+1 = 1.5; with a positive rate it gives 0.5+max(2,1) = 2.5.
				if (particleSystem.emissionRate <= 0)
				{
					nMaxTime = particleSystem.startDelay + particleSystem.startLifetime;
				}
				else
				{
					nMaxTime = particleSystem.startDelay + Mathf.Max(particleSystem.duration, particleSystem.startLifetime);
				}
				
				if (nMaxTime > result)
				{
					result = nMaxTime;
				}
			}
		}
		return result;
	}

	static public float ScaleParticleSystem(GameObject go)
	{
		// Defaults to the world (lossy) scale.
		return ScaleParticleSystem(go, false);
	}
	
    /// <summary>
    /// 缩放粒子系统
    /// </summary>
    /// <param name="locals">是否本地scale，false一般为传进的GameObject为建立在Effect下的子对象</param>
	static public float ScaleParticleSystem(GameObject go, bool locals)
	{
		if (go != null)
		{
			// Only the x axis is read, and it is treated as the uniform factor.
			float scale = locals ? go.transform.localScale.x : go.transform.lossyScale.x;
			
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			for (int n = psArray.Length - 1; n >= 0; n--)
			{
				if (psArray[n] == null)
                    continue;
				// The start values are multiplied in place, so calling this again compounds the
				// factor.
				psArray[n].startSize *= scale;
				psArray[n].startSpeed *= scale;
				psArray[n].startRotation *= scale;
			}
			
			// Returns the factor applied, 1 when there are no particle systems, and 0 for a null
			// object.
			return psArray.Length > 0 ? scale : 1.0f;
		}
		else
		{
			return 0;
		}
	}

    //缩放粒子系统但不缩放transform，transform已经传入了scale参数
	static public void ResetScaleParticleSystemWithoutTrs(GameObject go, float scale)
	{
		if (go != null)
		{
			// Passing false leaves the transform untouched, since the caller has already scaled
			// it.
			_ResetScaleParticleSystem(go, scale, false);
		}
	}

    /// <summary>
    /// 缩放粒子系统
    /// </summary>
	static public float ScaleParticleSystem(GameObject go, float scale)
	{
		if (go != null)
		{
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			// Example: localScale.x 2 with scale 1 gives s = 0.5. Particles are halved and the
			// transform's x goes from 2 to 1, so x ends at scale. The other axes are multiplied by
			// the same s.
			float s = 1.0f / go.transform.localScale.x * scale;
			for (int n = 0; n < psArray.Length; n++)
			{
				psArray[n].startSize *= s;
				psArray[n].startSpeed *= s;
				psArray[n].startRotation *= s;
			}
			
			go.transform.localScale = go.transform.localScale * s;
			// Returns s, not scale. It returns 1 when there are no particle systems and 0 for a
			// null object.
			return psArray.Length > 0 ? s : 1.0f;
		}
		else
		{
			return 0;
		}
	}
	
	static public void ResetScaleParticleSystem(GameObject go, float scale)
	{
		_ResetScaleParticleSystem(go, scale, true);
	}
	
	static private void _ResetScaleParticleSystem(GameObject go, float scale, bool scaleTransform)
	{
		if (go != null)
		{
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			// Divides by scale, the inverse of an earlier multiply by that factor. A scale of 0
			// gives an infinite factor.
			float s = 1.0f / scale;
			for (int n = 0; n < psArray.Length; n++)
			{
				psArray[n].startSize *= s;
				psArray[n].startSpeed *= s;
				psArray[n].startRotation *= s;
			}
			
			if (scaleTransform)
			{
				go.transform.localScale = go.transform.localScale * s;
			}
		}
	}

	static public void SetGameObjectTintColor(GameObject go, Color color)
	{
		if (go != null)
		{
			// Same breadth-first walk as SetRoleAlpha, so the root's renderer is skipped.
			List<Transform> children = new List<Transform>();
			int offset = 0;
			children.Add(go.transform);
			while (offset < children.Count)
			{
				foreach (Transform child in children[offset++])
				{
					Renderer renderer = child.gameObject.renderer;
					if (renderer != null && renderer.material != null && renderer.material.HasProperty("_TintColor"))
					{
						Color curColor = renderer.material.GetColor("_TintColor");
						// Takes RGB from color and keeps each material's current alpha.
						Color nColor = new Color(color.r, color.g, color.b, curColor.a);
						if (Application.isEditor)
						{
							// In the editor, renderer.material edits a per-renderer instance. At
							// runtime, sharedMaterial is edited, so every renderer sharing that
							// material changes.
							renderer.material.SetColor("_TintColor", nColor);
						}
						else
						{
							renderer.sharedMaterial.SetColor("_TintColor", nColor);
						}
					}
					
						children.Add(child);
				}
			}
		}
	}
	
	static public void PlayParticleSystem(GameObject go)
	{
		if (go != null)
		{
			// The true flag includes inactive systems and animators. Animators resume at speed 1,
			// whatever speed they had before.
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			Animator[] amArray = go.GetComponentsInChildren<Animator>(true);
			for (int n = 0; n < psArray.Length; n++)
			{
				psArray[n].Play();
			}
			
			for (int n = 0; n < amArray.Length; n++)
			{
				amArray[n].speed = 1.0f;
			}
		}
	}

	static public void StopParticleSystem(GameObject go)
	{
		if (go != null)
		{
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			for (int n = 0; n < psArray.Length; n++)
			{
				// Every descendant system is already in the array, so withChildren is false.
				psArray[n].Simulate(0, false);
			}
			
			foreach (ParticleSystem ps in psArray)
			{
				ps.Simulate(0, false);
			}
		}
	}
	
	static public void PauseParticleSystem(GameObject go)
	{
		if (go != null)
		{
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			Animator[] amArray = go.GetComponentsInChildren<Animator>(true);
			int length = psArray.Length;
			for (int n = 0; n < length; n++)
			{
				// Pause(false) affects only this system. Animators freeze through speed 0, which
				// ResumeParticleSystem restores to 1.
				psArray[n].Pause(false);
			}

			length = amArray.Length;
			for (int n = 0; n < length; n++)
			{
				amArray[n].speed = 0.0f;
			}
		}
	}
	
	static public void ResumeParticleSystem(GameObject go)
	{
		if (go != null)
		{
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>(true);
			Animator[] amArray = go.GetComponentsInChildren<Animator>(true);
			int length = psArray.Length;
			for (int n = 0; n < length; n++)
			{
				psArray[n].Play(false);
			}
			
			length = amArray.Length;
			for (int n = 0; n < length; n++)
			{
				amArray[n].speed = 1.0f;
			}
		}
	}
	
	static public void RemoveAllChildren(Transform transform)
	{
		if (transform != null)
		{
			// Iterates from the last child to the first. Destroy is deferred to the end of the
			// frame, so GetChild(i) stays valid throughout.
			for (int i = transform.childCount - 1; i >= 0; --i)
			{
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}
	}
	
	static public void RestGrid(GameObject gridGo)
	{
		if (gridGo != null)
		{
			// The scroll view is looked for on the grid's parent. It is reset before the grid
			// repositions its cells.
			UIScrollView sv = gridGo.transform.parent.GetComponent<UIScrollView>();
			if (sv)
			{
				sv.ResetPosition();
			}
			
			UIGrid grid = gridGo.GetComponent<UIGrid>();
			if (grid)
			{
				grid.repositionNow = true;
				grid.Reposition();
			}
		}
	}
	
	static public void AddEffectAnchor(GameObject go, int offset)
	{
		// A null target is forwarded to EffectUIDepthAnchor.AddAnchor unchanged.
		AddEffectAnchor(go, null, offset);
	}
	
	static public void AddEffectAnchor(GameObject go, UIWidget target, int offset)
	{
		if (go != null)
		{
			EffectUIDepthAnchor.AddAnchor(go, target, offset);
		}
	}
	
	static public void SetEffectByGo(GameObject go)
	{
		// A fixed value is passed through as the absolute render queue.
		int order = 4001;
		
		SetEffectOrder(go, order);
	}
	
	static public void SetEffectOrder(GameObject go, UIWidget widget)
	{
		SetEffectOrder(go, widget, 1);
	}
	
	static public void SetEffectOrder(GameObject go, UIWidget widget, int offset)
	{
		if (go != null)
		{
			UIPanel uiPanel = null;
			// Example: a widget already drawn with renderQueue 3000 and offset 1 gives 3001. A
			// null widget leaves order equal to offset.
			int order = offset;
			if (widget != null)
			{
				if (widget.drawCall != null)	//判断widget是否已经渲染
				{
					// A drawn widget's draw call gives the exact queue. Otherwise the owning
					// panel's startingRenderQueue is used.
					order += widget.drawCall.renderQueue;
				}
				else
				{
					if (widget.panel != null)	//判断有无直属panel
					{
						uiPanel = widget.panel;
					}
					else
					{
						// Climbs the widget parent chain until a UIPanel is found.
						MonoBehaviour parent = widget.parent;
						while (parent != null)		//search parent
						{
							if (parent is UIWidget)
							{
								parent = (parent as UIWidget).parent;
							}
							else if (parent is UIPanel)
							{
								uiPanel = (UIPanel)parent;
								parent = null;
							}
						}
					}
					
					if (uiPanel != null)
					{
						order += uiPanel.startingRenderQueue;
					}
				}
			}
			
			SetEffectOrder(go, order);
		}
	}
	
	/// <summary>
	/// Despite its name, offset is written as the absolute render queue of every renderer's
	/// material, including inactive ones.
	/// </summary>
	static public void SetEffectOrder(GameObject go, int offset)
	{
		if (go != null)
		{
			Renderer[] renders = go.GetComponentsInChildren<Renderer>(true);
			if (renders != null)
			{
				for (int i = 0; i < renders.Length; ++i)
				{
					if (renders[i].material != null)
					{
						renders[i].material.renderQueue = offset;
					}
				}
			}
		}
	}
	
	static public GameObject GetUIEffect(string path, Transform parent, UIWidget widget)
	{
		return GetUIEffect(path, parent, widget, 1);
	}
	
	static public GameObject GetUIEffect(string path, Transform parent, UIWidget widget, int offset)
	{
		// Loads from "Effect/UIEffect" under parent, then anchors its depth to widget.
		// AddEffectAnchor ignores a null result.
		GameObject effectGo = Resourcer.Get("Effect/UIEffect", path, parent);
		AddEffectAnchor(effectGo, widget, offset);
		return effectGo;
	}
	
	static public void SetUISpriteName(GameObject spriteGo, string name)
	{
		UISprite sprite = spriteGo.GetComponent<UISprite>();
		if (sprite)
		{
			sprite.spriteName = name;
		}
	}
	
	static public UICamera GetMainUICamera()
	{
		// GameObject.Find returns only active objects, so the path must name an active camera
		// object.
		GameObject go = UnityEngine.GameObject.Find("UIRootPrefab/Camera");
		return go.GetComponent<UICamera>();
	}
	
	static public void UpdateAnchorsAllChildren(GameObject go)
	{
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		// Walks from last to first and updates anchors on every widget, including inactive ones.
		for (int i = widgets.Length - 1; i >= 0; --i)
		{
			widgets[i].UpdateAnchors();
		}
	}
	
	static public void AdjustHeight(UIWidget sp,int w = 0)
	{
		// Returns without change when the widget or its texture is missing. Widgets other than
		// UITexture and UISprite also keep their size.
		if (!sp || !sp.mainTexture) return;
		
		float factor = 1.0f;
		if (sp is UITexture)
		{
			if (w < 1) w = sp.mainTexture.width;
			
			sp.width = w;
			// Example: a 200x100 texture with w = 50 gives factor 0.25 and height 25. A w below 1
			// uses the native width, and the int cast truncates the height.
			factor = w * 1.0f / sp.mainTexture.width;
			sp.height = (int)(sp.mainTexture.height * factor);
		}
		else if (sp is UISprite)
		{
			UISprite uiSprite = (sp as UISprite);
			UISpriteData uiSpriteData = uiSprite.GetAtlasSprite();
			if (uiSpriteData != null)
			{
				if (w < 1) w = uiSpriteData.width;
				
				sp.width = w;
				factor = w * 1.0f / uiSpriteData.width;
				sp.height = (int)(uiSpriteData.height * factor);
			}
		}
	}
	
	static public float GetScreenAspect()
	{
		// The 1f forces float division, so 1920x1080 gives about 1.778 rather than 1.
		return 1f * Screen.width / Screen.height;
	}

	static public void ReSetTweenPosition(GameObject go)
	{
		TweenPosition position = go.GetComponent<TweenPosition>();
		// Snaps to the start value without stopping or resetting the tween's timer.
		position.value = position.from;
	}

	static public void ReSetTweenRotation(GameObject go)
	{
		TweenRotation rotation = go.GetComponent<TweenRotation>();
		// from holds Euler angles, so it is converted to the quaternion that value expects.
		rotation.value = Quaternion.Euler(rotation.from);
	}

	public static Vector3 ChangePosInUIRoot(GameObject o,Vector3 pos)
	{
	     Transform UIRootTrs  = GameObject.Find("UIRootPrefab").transform;
		 // Converts a point local to o into world space, then into the local space of the
		 // UIRootPrefab object.
		 Vector3 offsetPos = o.transform.TransformPoint(pos);
		 return UIRootTrs.InverseTransformPoint(offsetPos);
	}
}
}
