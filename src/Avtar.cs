/*
 * Assembles a character from separately swappable skinned mesh parts on one skeleton and drives
 * its animations through an override controller. SetSkeleton caches the skeleton's transforms.
 * ChangeSkinnedMesh and RemoveSkinMeshInfo edit a list of parts, each stored as a mesh, its
 * materials and its bone names. Generate rebinds those names to skeleton transforms and writes one
 * SkinnedMeshRenderer, combining the meshes when there is more than one part. SetAnimation must
 * run before LoadAnimation or PlayAnimation, which load clips by name into the override
 * controller; static tables shared by every instance count loaded clips, and OnDestroy releases
 * this instance's counts and its combined mesh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 角色
/// </summary>
public class Avtar : MonoBehaviour
{
    /// <summary>
    /// One swappable part, kept as data rather than as a live renderer. Bones and the root bone are
    /// stored by name, so Generate can look them up in whichever skeleton is set.
    /// </summary>
    public class SkinMeshInfo
    {
        public string skinMeshName;

        /// <summary>
        /// 皮肤
        /// </summary>
        public Material[] materials;
        /// <summary>
        /// 网格
        /// </summary>
        public Mesh mesh;
        /// <summary>
        /// 骨骼
        /// </summary>
        public string[] bonesName;
        public string rootBone;

        /// <summary>
        /// Drops the references so a removed part holds nothing; rootBone is left as it is.
        /// </summary>
        public void Clear()
        {
            skinMeshName = null;
            materials = null;
            mesh = null;
            bonesName = null;
        }
    }

    /// <summary>
    /// Key for _allClipsCount. For example, type "hero" and clip "run" give "hero/run".
    /// </summary>
    private const string pathFormat = "{0}/{1}";
    /// <summary>
    /// Resource path passed to Resourcer.Recycle. The same pair gives
    /// "Animations/hero/Animation/run".
    /// </summary>
    private const string pathFormatAim = "Animations/{0}/Animation/{1}";

    /// <summary>
    /// Override controllers per type, then per clip name, shared by all instances.
    /// _allControllersCount counts the users of each inner dictionary and is keyed by that
    /// dictionary's reference.
    /// </summary>
    private static Dictionary<string, Dictionary<string, AnimatorOverrideController>> _allControllers = new Dictionary<string, Dictionary<string, AnimatorOverrideController>>();
    private static Dictionary<Dictionary<string, AnimatorOverrideController>, int> _allControllersCount = new Dictionary<Dictionary<string, AnimatorOverrideController>, int>();
    /// <summary>
    /// The Clear overloads never clear the types listed here.
    /// </summary>
    public static readonly List<string> stayAnimTypes = new List<string> { "tgz_00", "mxz_00", "tqm_00", "tyg_00" };

    /// <summary>
    /// Counts how many loaded entries, across all instances, use each type/clip key. A clip's
    /// resource is recycled when its count falls to 0; entries at 0 stay in the table and count up
    /// again from there.
    /// </summary>
    private static Dictionary<string, int> _allClipsCount = new Dictionary<string, int>();

    public static void Clear()
    {
        // The keys are copied first because Clear(type, controllers) removes entries from
        // _allControllers, which would break a foreach over the live key collection.
        List<string> keys = new List<string>(_allControllers.Keys);
        foreach (string key in keys)
        {
            Clear(key, _allControllers[key]);
        }
    }

    public static void Clear(string type)
    {
        Dictionary<string, AnimatorOverrideController> controllers = null;
        // A type that is not in the table is a no-op.
        _allControllers.TryGetValue(type, out controllers);
        if (controllers != null)
        {
            Clear(type, controllers);
        }
    }

    private static void Clear(string type, Dictionary<string, AnimatorOverrideController> controllers)
    {
        if (stayAnimTypes.Contains(type)) return;

        // Recycles each clip name's resource and destroys its controller, then drops the type from
        // both static tables.
        foreach (KeyValuePair<string, AnimatorOverrideController> kvp in controllers)
        {
            Core.Utilities.Resourcer.Recycle(string.Format(pathFormatAim, type, kvp.Key));
            Destroy(kvp.Value);
        }
        controllers.Clear();
        _allControllers.Remove(type);
        _allControllersCount.Remove(controllers);
    }

    private static void ClearCount(string type, Dictionary<string, AnimatorOverrideController> controllers)
    {
        // Returns quietly when nothing is tracked. Otherwise it releases one user and clears the
        // type's controllers when the last user goes.
        if (type == null || controllers == null || !_allControllersCount.ContainsKey(controllers)) return;
        _allControllersCount[controllers]--;
        if (_allControllersCount[controllers] == 0)
        {
            Clear(type, controllers);
        }
    }
    /// <summary>
    /// Reuses a BoxCollider already on the object. Any other collider type gives null from the
    /// cast, so a BoxCollider is added next to it. Returns null without adding anything when the
    /// renderer's bounds have zero extents.
    /// </summary>
    public static BoxCollider InitBoxCollider(GameObject go, Renderer r)
    {
        BoxCollider orgBox = go.collider as BoxCollider;
        if (orgBox)
        {
            return orgBox;
        }

        if (r.bounds.extents == Vector3.zero)
        {
            return null;
        }

        return go.AddComponent<BoxCollider>();
    }

    private GameObject _skeleton;
    /// <summary>
    /// Cached by SetSkeleton, inactive children included. Bone and root bone lookups search this
    /// array by name.
    /// </summary>
    private Transform[] _allChildTs;
    /// <summary>
    /// Parts in insertion order; Generate uses this order for meshes, materials and bones.
    /// </summary>
    private List<SkinMeshInfo> _skmrInfos = new List<SkinMeshInfo>();
    /// <summary>
    /// The mesh that the last Generate combined from several parts; it belongs to this character.
    /// </summary>
    private Mesh _combinedMesh;

    private Animator _animator;
    private AnimatorOverrideController _controller;
    private Dictionary<string, AnimationClip> _animationClips = new Dictionary<string, AnimationClip>();
    private Dictionary<string, AnimatorOverrideController> _controllers;
    private string _type;
    private string _animDir;

    private static void ClearClips(string type, Dictionary<string, AnimationClip> clips)
    {
        // Each entry counts once per instance, matching the single increment in LoadAnimation. The
        // resource is recycled once no instance holds it.
        foreach (KeyValuePair<string, AnimationClip> kvp in clips)
        {
            string key = string.Format(pathFormat, type, kvp.Key);
            _allClipsCount[key]--;
            if (_allClipsCount[key] == 0)
            {
                string path = string.Format(pathFormatAim, type, kvp.Key);
                Core.Utilities.Resourcer.Recycle(path);
            }
        }
    }

    private static void AddClipCount(string type, string name)
    {
        string key = string.Format(pathFormat, type, name);
        if (_allClipsCount.ContainsKey(key))
        {
            _allClipsCount[key]++;
        }
        else
        {
            _allClipsCount.Add(key, 1);
        }
    }

    /// <summary>
    /// Releases in order: this instance's clip counts, its controller count, its parts, then the
    /// combined mesh it owns. Part meshes and materials come from the prefabs and are only
    /// dereferenced, not destroyed.
    /// </summary>
    private void OnDestroy()
    {
        //清除动画文件
        ClearClips(_type, _animationClips);
        _animationClips.Clear();
        //清动画容器
        ClearCount(_type, _controllers);

        //清网格
        for (int i = _skmrInfos.Count - 1; i >= 0; i--)
        {
            _skmrInfos[i].Clear();
        }
        _skmrInfos.Clear();
        if (_combinedMesh) Destroy(_combinedMesh);

        _skeleton = null;
        _allChildTs = null;
        _animator = null;
        _controller = null;
        _controllers = null;
        _type = null;
        onEnable = null;
    }

    /// <summary>
    /// 创建角色的时候需要先设置骨骼
    /// </summary>
    /// <param name="skeleton"></param>
    public void SetSkeleton(GameObject skeleton)
    {
        _skeleton = skeleton;
        // Must run before Generate, which resolves bones against this array.
        _allChildTs = _skeleton.GetComponentsInChildren<Transform>(true);
    }
    
    public void ChangeSkinnedMesh(string name, GameObject prefab, bool generate)
    {
        // A part name works as a slot. An existing part with the same name is removed first, so
        // names stay unique, and the new part goes to the end of the list.
        RemoveSkinMeshInfo(name, false);
        _InitSkinMeshInfo(prefab, name);
        if (generate) Generate();
    }

    public void RemoveSkinMeshInfo(string name, bool generate)
    {
        // Unknown names do nothing, and Generate is not called for them.
        SkinMeshInfo info = GetSkinMeshInfo(name);
        if (info != null)
        {
            info.Clear();
            _skmrInfos.Remove(info);
            if (generate) Generate();
        }
    }

    public float GetAnimationNormalizedTime()
    {
        if (_animator)
        {
            // Normalized time of layer 0's current state; the integer part counts completed loops,
            // so 2.5 is halfway through the third pass. The method returns -1 when no animator is
            // set.
            return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
        return -1;
    }

    private SkinMeshInfo GetSkinMeshInfo(string name)
    {
        return _skmrInfos.Find((sm) => { return sm.skinMeshName == name; });
    }

    private void _InitSkinMeshInfo(GameObject prefab, string name)
    {
        // Uses the renderer on the prefab root, else the first one among its children, inactive
        // included. A prefab with none throws IndexOutOfRangeException.
        SkinnedMeshRenderer sk = prefab.GetComponent<SkinnedMeshRenderer>();

        if (!sk)
        {
            sk = prefab.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
        }

         _InitSkinMeshInfo(sk, name);
    }

    public void SetAnimation(Animator animator, string type, string animDir)
    {
        _animator = animator;
        // An animator that already uses an override controller keeps it. Otherwise its controller
        // is wrapped in a new override, so clips can be swapped by name without changing the base
        // controller.
        _controller = _animator.runtimeAnimatorController as AnimatorOverrideController;

        _type = type;
        _animDir = animDir;
        if (_controller == null)
        {
            _controller = new AnimatorOverrideController();
            _controller.runtimeAnimatorController = _animator.runtimeAnimatorController;
            _animator.runtimeAnimatorController = _controller;
        }
    }

    /// <summary>
    /// 动画名称，不含路径
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool PlayAnimation(string name)
    {
        // SetAnimation must have run first.
        if (_controller == null)
        {
            UnityEngine.Debug.LogError("需要先调用SetAnimation设置动画控制器");
            return false;
        }

        bool success = LoadAnimation(name);
        if (success)
        {
            // Starts the state named like the clip on layer 0 at time 0. Update(0) then evaluates
            // the pose at once instead of on the next frame.
            _animator.Play(name, 0, 0);
            _animator.Update(0);
        }
        return success;
    }

    public bool LoadAnimation(string name)
    {

        // A clip this instance has already loaded is neither fetched nor counted again.
        if (_animationClips.ContainsKey(name))
        {
            return true;
        }
        AnimationClip clip = Core.Utilities.Resourcer.GetAnim(_type, name, _animDir);
        if (clip == null)
        {
            UnityEngine.Debug.LogError(string.Format("Resourcer.GetAnim is null. _type:{0} name:{1} _animDir:{2}", _type, name, _animDir));
            return false;
        }
        // Replaces the base controller's clip of that name, and Update(0) applies the change right
        // away.
        _controller[name] = clip;
        _animator.Update(0);
        _animationClips.Add(name, clip);
        // Counted once per instance and name; ClearClips undoes it in OnDestroy.
        AddClipCount(_type, name);
        return true;
    }

    /// <summary>
    /// Invoked each time the component is enabled; OnDestroy clears it.
    /// </summary>
    public Action onEnable;
    private void OnEnable()
    {
        if (onEnable != null) onEnable();
    }

    /// <summary>
    /// 初始化玩家的网格信息
    /// </summary>
    /// <param name="sk"></param>
    private void _InitSkinMeshInfo(SkinnedMeshRenderer sk, string name)
    {
     
        // Bones are saved as names only, in the renderer's own bone order, and are resolved
        // against the skeleton later in Generate.
        Transform[] bones = sk.bones;
        int bonesCount = bones.Length;
        string[] boneNames = new string[bonesCount];
        for (int i = 0; i < bonesCount; i++)
        {
            boneNames[i] = bones[i].name;
        }
        SkinMeshInfo sm = new SkinMeshInfo();
        sm.skinMeshName = name;
        sm.mesh = sk.sharedMesh;
        sm.materials = sk.sharedMaterials;
        sm.bonesName = boneNames;
        sm.rootBone = sk.rootBone.name;
        _skmrInfos.Add(sm);
    }
    public void Generate()
    {
        int smCount = _skmrInfos.Count;
        // With no parts it returns without touching the renderer, so the previous look stays.
        if (smCount == 0)
        {
            return;
        }
        //需要给角色挂载网格渲染器
        SkinnedMeshRenderer skSkeleton = _skeleton.GetComponent<SkinnedMeshRenderer>();
        // The skeleton root carries the single renderer, which is added on the first Generate.
        if (!skSkeleton) skSkeleton = _skeleton.AddComponent<SkinnedMeshRenderer>();
        skSkeleton.updateWhenOffscreen = true;
        List<Transform> bones = new List<Transform>();

        //先生成网格
        Mesh mesh = null;
        Material[] materails = null;
        Transform[] bonesArray = null;
        // With several parts, meshes, materials and bones are appended part by part in list order,
        // so materials follow the combined submeshes. For example, parts with 1 and 2 materials
        // give 3 materials.
        if (smCount > 1)
        {
            //根据网格数量生产渲染信息
            List<CombineInstance> ciList = new List<CombineInstance>();
            List<Material> matList = new List<Material>();
            for (int i = 0; i < smCount; i++)
            {
                SkinMeshInfo skinMeshInfo = _skmrInfos[i];

                AddMeshTo(skinMeshInfo, ref ciList);
                matList.AddRange(skinMeshInfo.materials);
                AddBoneTo(skinMeshInfo, ref bones);
            }

            bonesArray = bones.ToArray();
            materails = matList.ToArray();
            mesh = new Mesh();
            // mergeSubMeshes false keeps a separate submesh per instance, and useMatrices false
            // ignores the instance transforms.
            mesh.CombineMeshes(ciList.ToArray(), false, false);
        }
        else      //只有一个网格的时候不合并
        {
            SkinMeshInfo skinMeshInfo = _skmrInfos[0];
            // With one part, its shared mesh is used directly, not copied, and this is the only
            // branch that looks up rootBone by name in the skeleton.
            mesh = skinMeshInfo.mesh;
            materails = skinMeshInfo.materials;
            //角色的骨骼信息获取
            AddBoneTo(skinMeshInfo, ref bones);


            //根骨骼信息获取
            bonesArray = bones.ToArray();

            for (int i = 0; i < _allChildTs.Length; i++)
            {
                if (_allChildTs[i].name == skinMeshInfo.rootBone)
                {
                    skSkeleton.rootBone = _allChildTs[i];
                    break;
                }
            }
        }

        // The renderer's old material instances are destroyed before the new materials are set.
        for (int i = 0, count = skSkeleton.materials.Length; i < count; i++)
        {
            Material m = skSkeleton.materials[i];
            Destroy(m);
        }
        // A mesh combined by an earlier Generate is destroyed once it is replaced.
        if (_combinedMesh) Destroy(_combinedMesh);
        // Only a mesh built here is owned. A single part's shared mesh is never recorded, so
        // neither this method nor OnDestroy destroys it.
        _combinedMesh = smCount > 1 ? mesh : null;
        //更新角色网格信息
        skSkeleton.materials = materails;
        skSkeleton.bones = bonesArray;
        skSkeleton.sharedMesh = mesh;
        // Up to four bone influences per vertex.
        skSkeleton.quality = SkinQuality.Bone4;
        skSkeleton.updateWhenOffscreen = false;
    }


    private void AddMeshTo(SkinMeshInfo sm, ref List<CombineInstance> combineInstances)
    {
        CombineInstance ci = new CombineInstance();
        // Only the mesh is set; the matrix does not matter because Generate passes useMatrices
        // false.
        ci.mesh = sm.mesh;
        combineInstances.Add(ci);
    }

    private void AddBoneTo(SkinMeshInfo sm, ref List<Transform> bones)
    {
        string[] smBoneNames = sm.bonesName;
        // Each name takes the first skeleton transform with that name and skips destroyed ones. A
        // name with no match adds nothing, so the list can end up shorter than the name array.
        // Cost is names times transforms.
        for (int j = 0, bonesCount = smBoneNames.Length; j < bonesCount; j++)
        {
            for (int i = 0, allLength = _allChildTs.Length; i < allLength; i++)
            {
                Transform go = _allChildTs[i];
                if (!go || go.name != smBoneNames[j]) continue;
                bones.Add(go);
                break;
            }
        }
    }

    /// <summary>
    /// Looked up once, when the class is first used.
    /// </summary>
    private static Shader _heroShader = Shader.Find("Game-X/GameEntity/SphereReflectionHero");
    private static Shader _heroXRayShaer = Shader.Find("Game-X/GameEntity/XRayShaer");
    private static string _hero_cover_textrue = "hero_cover";
    private static string _ReflectTex = "_ReflectTex";
    private static string _AfterTex = "_AfterTex";

    public enum ShaderType
    {
        XRay = 1,
        HeroShader = 2
    }

    public void ChangeShader(GameObject go)
    {
        // Uses the object's own renderer, else the first renderer among its children, inactive
        // included; without one, nothing happens.
        if (!go) return;
        Renderer r = go.renderer;
        if (!r)
        {
            Renderer[] rs = go.GetComponentsInChildren<Renderer>(true);
            if (rs.Length > 0)
            {
                r = rs[0];
            }
        }
        if (!r) return;
        // materials returns this renderer's own instances, so the changes do not reach other
        // renderers that share the materials.
        Material[] mats = r.materials;
        for (int i = 0, count = mats.Length; i < count; ++i)
        {
            Material m = mats[i];
            // Only materials on these two shaders switch to the hero shader; the rest keep theirs.
            if (m.shader.name == "Game-X/GameEntity/SphereReflection" || m.shader.name == "Game-X/GameEntity/SphereRealm")
            {
                m.shader = _heroShader;
                m.SetTexture(_AfterTex, Core.Utilities.Resourcer.GetTexture("Texture", _hero_cover_textrue));
            }
        }
    }

    public void ChangeShader(GameObject go, int shaderType)
    {
        
        UnityEngine.Debug.Log("go = " + go + "shaderType = " +  shaderType);
        if (!go) return;
        Renderer r = go.renderer;
        if (!r)
        {
            Renderer[] rs = go.GetComponentsInChildren<Renderer>(true);
            if (rs.Length > 0)
            {
                r = rs[0];
            }
        }
        if (!r) return;
        Material[] mats = r.materials;
        for (int i = 0, count = mats.Length; i < count; ++i)
        {
            Material m = mats[i];
            // Unlike the overload above, every material is switched whatever its current shader.
            // Any shaderType other than 1 or 2 changes nothing.
            if (shaderType == (int)ShaderType.XRay) //xray
            {
                m.shader = _heroXRayShaer;
                m.SetTexture("Base 2D", Core.Utilities.Resourcer.GetTexture("Texture", _hero_cover_textrue));
            }
            else if(shaderType == (int)ShaderType.HeroShader)
            { 
                m.shader = _heroShader;
                m.SetTexture(_AfterTex, Core.Utilities.Resourcer.GetTexture("Texture", _hero_cover_textrue));
            }
        }
    }
}
