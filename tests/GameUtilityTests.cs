/*
 * Checks GameUtility's child lookup by name or path, its re-parenting of a child under a target,
 * and its distance on the ground plane, using GameObjects made in the fixture's fresh engine.
 */
using AlvaNia.Utils;
using UnityEngine;
using Xunit;

public class GameUtilityTests : EngineFixture
{
    [Fact]
    public void FindChildSearchesDepthFirstAndAddChildResetsLocalsAndLayer()
    {
        GameObject root = new GameObject("root");
        GameObject a = new GameObject("a");
        GameObject deep = new GameObject("target");
        GameObject later = new GameObject("target");
        a.transform.parent = root.transform;
        deep.transform.parent = a.transform;
        later.transform.parent = root.transform;
        deep.AddComponent<BecameVisible>();

        // A slash path walks down through a, while the bare name returns the direct child later
        // rather than the target under a.
        Assert.Same(deep.transform, GameUtility.FindChild(root, "a/target"));
        Assert.Same(later.transform, GameUtility.FindChild(root, "target"));
        Assert.NotNull(GameUtility.FindChild<BecameVisible>(a, "target"));
        // From root the bare name resolves to later, which has no BecameVisible, so the typed
        // lookup gives null.
        Assert.Null(GameUtility.FindChild<BecameVisible>(root, "target"));
        Assert.Null(GameUtility.FindChild(root, "none"));

        root.layer = 5;
        root.transform.position = new Vector3(10, 0, 0);
        root.transform.localScale = new Vector3(2, 2, 2);
        GameObject child = new GameObject("child");
        child.transform.position = new Vector3(3, 3, 3);
        new GameObject("grandchild").transform.parent = child.transform;
        // After this the child sits at the parent's origin with the parent's scale, so its world
        // position is root's (10,0,0) and lossy scale 2; root's layer 5 reaches the grandchild
        // too.
        GameUtility.AddChildToTarget(root.transform, child.transform);
        Assert.Equal(new Vector3(10, 0, 0), child.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), child.transform.lossyScale);
        Assert.Equal(5, child.transform.GetChild(0).gameObject.layer);
    }

    [Fact]
    public void DistanceIgnoresHeight()
    {
        GameObject a = new GameObject("a"), b = new GameObject("b");
        b.transform.position = new Vector3(3, -2, 4);
        a.transform.position = new Vector3(0, 5, 0);
        // x 3 and z 4 give sqrt(9 + 16) = 5, although the heights differ by 7.
        Assert.Equal(5f, GameUtility.Distance(a.transform, b.transform), 4);
    }
}
