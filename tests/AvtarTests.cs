/*
 * Tests Avtar on a hero prefab with an Animator and a Bip/Spine/Head bone tree, plus two skinned
 * part prefabs that are bound to their own copies of the bones. The first test rebinds parts onto
 * the hero's bones, combines them when there are two, and swaps their shaders. The second plays
 * clips through an AnimatorOverrideController and reads each clip's reference count from
 * AssetMgr's cache info through Cite.
 */
using System;
using Core;
using Core.Utilities;
using UnityEngine;
using Xunit;

public class AvtarTests : EngineFixture
{
    /// <summary>
    /// Only materials with this shader get the Hero variant; the head's Other shader is left as it
    /// is.
    /// </summary>
    const string Reflection = "Game-X/GameEntity/SphereReflection";

    public AvtarTests()
    {
        WriteResource("Role/hero.prefab", "{\"name\":\"hero\",\"components\":[{\"type\":\"UnityEngine.Animator\",\"fields\":{\"runtimeAnimatorController\":{}}}],"
            + "\"children\":[{\"name\":\"Bip\",\"children\":[{\"name\":\"Spine\"},{\"name\":\"Head\"}]}]}");
        // The body is bound to Bip and Bip/Spine with Bip as root; the head is bound to Head
        // alone.
        WritePart("body", Reflection, "Bip", "Bip/Spine");
        WritePart("head", "Other", "Head");
    }

    // A part prefab: a skinned renderer with one material, bound to its own copies of the bones (the first is the root).
    void WritePart(string name, string shader, params string[] bones)
    {
        string paths = string.Join(",", Array.ConvertAll(bones, b => "{\"path\":\"" + b + "\"}"));
        // Taking the first comma-separated entry works as the root bone because no entry contains
        // a comma.
        WriteResource("Role/" + name + ".prefab", "{\"name\":\"" + name + "\",\"components\":[{\"type\":\"SkinnedMeshRenderer\",\"fields\":{\"bones\":[" + paths
            + "],\"rootBone\":" + paths.Split(',')[0] + ",\"sharedMesh\":{},\"sharedMaterials\":[{\"shader\":{\"name\":\"" + shader + "\"}}]}}],"
            + "\"children\":[{\"name\":\"Bip\",\"children\":[{\"name\":\"Spine\"}]},{\"name\":\"Head\"}]}");
    }

    static string Cite(string path)
    {
        // Finds the line that starts with the path and a colon, and returns its tail from the last
        // cite=, for example cite=2].
        foreach (string line in AssetMgr.instance.GetCacheInfo().Split('\n'))
            if (line.StartsWith(path + ":"))
                return line.Substring(line.LastIndexOf("cite="));
        return null;
    }

    [Fact]
    public void PartsAreBoundToTheSkeletonCombinedWhenSeveralAndTheirShadersSwapped()
    {
        GameObject hero = Resourcer.Get("Role", "hero");
        Avtar avtar = hero.AddComponent<Avtar>();
        avtar.SetSkeleton(hero);
        SkinnedMeshRenderer body = Resourcer.GetAsset<GameObject>("Role/body").GetComponent<SkinnedMeshRenderer>();
        SkinnedMeshRenderer head = Resourcer.GetAsset<GameObject>("Role/head").GetComponent<SkinnedMeshRenderer>();
        Transform bip = hero.transform.Find("Bip");

        // The part's mesh and material go onto a renderer on the hero, with bones mapped by path
        // to the hero's own transforms.
        avtar.ChangeSkinnedMesh("body", body.gameObject, true);
        SkinnedMeshRenderer sk = hero.GetComponent<SkinnedMeshRenderer>();
        Assert.Same(body.sharedMesh, sk.sharedMesh);
        Assert.Equal(new[] { bip, bip.Find("Spine") }, sk.bones);
        Assert.Same(bip, sk.rootBone);
        Assert.Same(body.sharedMaterial, sk.sharedMaterial);

        avtar.ChangeSkinnedMesh("head", head.gameObject, false);
        // The same part is sent twice; the expected state is the combined result of both parts.
        avtar.ChangeSkinnedMesh("head", head.gameObject, true);
        Assert.NotSame(body.sharedMesh, sk.sharedMesh);
        // The bone list is the union of both parts in order, and there is one material per part.
        Assert.Equal(new[] { bip, bip.Find("Spine"), bip.Find("Head") }, sk.bones);
        Assert.Same(head.sharedMaterial, sk.sharedMaterials[1]);
        Assert.Equal(SkinQuality.Bone4, sk.quality);
        Mesh combined = sk.sharedMesh;
        avtar.Generate();
        FrameLoop.Step();
        // Generating again replaces the combined mesh, and the old one is destroyed after the
        // frame.
        Assert.True(combined == null);

        WriteResource("Texture/hero_cover.png", "");
        // The texture path comes from the skeleton name plus _cover; the part prefab's own
        // material keeps its shader, so the hero's materials are separate copies.
        avtar.ChangeShader(hero);
        Assert.Equal(Reflection + "Hero", sk.sharedMaterials[0].shader.name);
        Assert.Equal("hero_cover", sk.sharedMaterials[0].GetTexture("_AfterTex").name);
        Assert.Equal("Other", sk.sharedMaterials[1].shader.name);
        Assert.Equal(Reflection, body.sharedMaterial.shader.name);
        avtar.ChangeShader(hero, (int)Avtar.ShaderType.XRay);
        // The XRay type sets every material to the same shader, whatever shader it had before.
        Assert.All(sk.sharedMaterials, m => Assert.Equal("Game-X/GameEntity/XRayShaer", m.shader.name));

        avtar.RemoveSkinMeshInfo("body", true);
        // With one part left there is nothing to combine: the head's own mesh and root bone are
        // used.
        Assert.Same(head.sharedMesh, sk.sharedMesh);
        Assert.Same(bip.Find("Head"), sk.rootBone);
    }

    [Fact]
    public void ClipsPlayThroughAnOverrideControllerAndAreReleasedWithTheirLastUser()
    {
        WriteResource("Animations/hero/Animation/run.anim", "");
        WriteResource("Animations/hero/Animation/idle.anim", "");
        GameObject a = Resourcer.Get("Role", "hero"), b = Resourcer.Get("Role", "hero");
        Avtar first = a.AddComponent<Avtar>(), second = b.AddComponent<Avtar>();
        Animator animator = a.GetComponent<Animator>();
        RuntimeAnimatorController baseController = animator.runtimeAnimatorController;
        // Before SetAnimation there is no override controller, so nothing plays.
        Assert.False(first.PlayAnimation("run"));

        first.SetAnimation(animator, "hero", "Animations");
        AnimatorOverrideController controller = (AnimatorOverrideController)animator.runtimeAnimatorController;
        Assert.Same(baseController, controller.runtimeAnimatorController);
        // A clip without a file under Animations/hero/Animation is not played.
        Assert.False(first.PlayAnimation("fly"));
        Assert.True(first.PlayAnimation("run"));
        Assert.Equal("run", controller["run"].name);

        second.SetAnimation(b.GetComponent<Animator>(), "hero", "Animations");
        Assert.True(second.PlayAnimation("run"));
        Assert.True(second.LoadAnimation("idle"));
        // Loading idle twice on the same Avtar is expected to leave one reference.
        Assert.True(second.LoadAnimation("idle"));
        Assert.Same(controller["run"], ((AnimatorOverrideController)b.GetComponent<Animator>().runtimeAnimatorController)["run"]);
        // Both Avtars share the run clip, so it has two references.
        Assert.Equal("cite=2]", Cite("Animations/hero/Animation/run"));
        Assert.Equal("cite=1]", Cite("Animations/hero/Animation/idle"));

        UnityEngine.Object.Destroy(b);
        FrameLoop.Step();
        // The idle clip leaves the cache info once b is destroyed; run is still expected at two.
        Assert.Null(Cite("Animations/hero/Animation/idle"));
        Assert.Equal("cite=2]", Cite("Animations/hero/Animation/run"));
    }
}
