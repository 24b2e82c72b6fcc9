/*
 * Exercises UIUtil through Lua in a started game whose scene prefab, written and instantiated in
 * the constructor, supplies a main camera, a UI root and a UI camera. Each test writes the prefabs
 * it needs as resources, starts the game with the T script, and calls a T function that chains
 * several UIUtil calls. The returned values and the objects they leave behind are then checked
 * from C#. Values come back from Lua boxed, with numbers as double.
 */
using System.Collections.Generic;
using Core.Common;
using UnityEngine;
using Xunit;

// UIUtil as the game's scripts call it, in a started game with its scene (main camera, UI root and UI camera).
public class UIUtilTests : LuaGameFixture
{
    public UIUtilTests()
    {
        // The main camera sits at z -10 with a 90 degree view of the origin; the UI root sits at x
        // 10, and its orthographic camera shows one unit above and below its centre.
        WriteResource("Scene.prefab", @"{""name"": ""SceneRoot"", ""components"": [{""type"": ""Scene""}], ""children"": [
            {""name"": ""Main Camera"", ""tag"": ""MainCamera"", ""position"": [0, 0, -10], ""components"": [{""type"": ""Camera"", ""fields"": {""fieldOfView"": 90}}]},
            {""name"": ""UIRootPrefab"", ""position"": [10, 0, 0], ""components"": [{""type"": ""UIRoot""}], ""children"": [
                {""name"": ""Camera"", ""tag"": ""UICamera2D"", ""components"": [{""type"": ""Camera"", ""fields"": {""orthographic"": true, ""orthographicSize"": 1}}, {""type"": ""UICamera""}]}]}]}");
        // In Bag, Item1, Item2 and Item4 (under Grid) carry UISprite, Item3 has no components and
        // sits at (5,5,0), and Label under Grid has a UILabel.
        WriteResource("GUI/Bag.prefab", @"{""name"": ""Bag"", ""components"": [{""type"": ""UIPanel""}], ""children"": [
            {""name"": ""Item1"", ""components"": [{""type"": ""UISprite""}]}, {""name"": ""Item2"", ""components"": [{""type"": ""UISprite""}]},
            {""name"": ""Item3"", ""position"": [5, 5, 0]},
            {""name"": ""Grid"", ""children"": [{""name"": ""Item4"", ""components"": [{""type"": ""UISprite""}]}, {""name"": ""Label"", ""components"": [{""type"": ""UILabel""}]}]}]}");
        Object.Instantiate(Resources.Load("Scene"));
    }

    /// <summary>
    /// In T.Find, every lookup stored in found runs before AddChild moves Item1 and Item3 under
    /// Grid, which is why the C# side finds Item3 under Grid. GetChildrenByName with 'Item', 1, 3
    /// asks for Item1 to Item3, and with true it searches below direct children. In T.Positions,
    /// the WorldToUI call with a target moves that target and returns nothing used.
    /// </summary>
    const string Script = @"
        local UIUtil = Core.Utilities.UIUtil
        T = {}
        function T.Find()
            local bag = UIUtil.GetUIGameObject('Bag')
            local grid, item1 = UIUtil.GetChildByName(bag, 'Grid'), UIUtil.GetChildByName(bag, 'Item1')
            local found = { bag, UIUtil.GetChildrenByName(bag, 'UISprite', 'Item', 1, 3), UIUtil.GetChildrenByName(bag, 'UISprite', true, 'Item4', 'Item1'),
                UIUtil.GetChildByName(grid, 'UILabel', 'Label'), UIUtil.GetChildByName(bag, 'UILabel', 'Label', true),
                UIUtil.GetComponentsInChildren(bag, 'UISprite').Length, UIUtil.GetComponents(grid, 'Transform').Length,
                UIUtil.GetChildInComponents(UIUtil.GetComponentsInChildren(grid, 'UISprite'), 'Item4'),
                UIUtil.GetComponent(UIUtil.GetChildByName(bag, 'Item3'), 'UIButton'), UIUtil.GetComponent(bag, 'UIUnknown') == nil }
            UIUtil.AddChild(grid, item1, 1, 2, 3)
            UIUtil.AddChild(grid, UIUtil.GetChildByName(bag, 'Item3'))
            return table.unpack(found)
        end
        function T.Get(name, parent) return parent and UIUtil.GetUIGameObject(name, parent) or UIUtil.GetUI(name) end
        function T.Recycle(go) UIUtil.RecycleUI(go) end
        function T.Assets(parent, widget)
            local texture = UIUtil.GetTexture('Icon')
            UIUtil.RecycleTexture('Icon')
            return texture, UIUtil.GetUIEffect('Glow', parent, widget, 5), UIUtil.GetUI('None')
        end
        local function s(v) return string.format('%.2f %.2f %.2f', v.x, v.y, v.z) end
        function T.Positions(target, source, o)
            UIUtil.WorldToUI(target, source, 2)
            return s(UIUtil.WorldToUI({x = 0, y = 5, z = 0})), s(UIUtil.WorldToView({x = 0, y = 5, z = 0})),
                s(UIUtil.ChangePosInUIRoot(o, {x = 1, y = 0, z = 0})), UIUtil.GetScreenAspect(), UIUtil.GetMainUICamera()
        end
        function T.Effect(fire, uv)
            local body, smoke = Util.Child(fire, 'Body'), Util.Child(fire, 'Body/Smoke')
            local lengths = { UIUtil.GetParticleSystemLength(UIUtil.GetComponent(body, 'Transform')),
                UIUtil.GetParticleSystemLength(UIUtil.GetChildByName(body, 'Smoke')), UIUtil.GetParticleSystemLength(UIUtil.GetComponent(fire, 'Transform')) }
            local scale = UIUtil.ScaleParticleSystem(body, 2)
            UIUtil.ResetScaleParticleSystemWithoutTrs(body, 4)
            UIUtil.PauseParticleSystem(fire)
            UIUtil.SetGameObjectTintColor(fire, {r = 1, g = 0, b = 0})
            UIUtil.SetEffectOrder(smoke, UIUtil.GetChildByName(UIUtil.GetUIGameObject('Bag'), 'UISprite', 'Item1'), 2)
            UIUtil.SetEffectByGo(Util.Child(fire, 'Body/Flame'))
            UIUtil.SetMaterialUV(uv, 0.25, 0.5)
            UIUtil.AddEffectAnchor(fire, 7)
            return scale, table.unpack(lengths)
        end
        function T.Resume(fire) UIUtil.ResumeParticleSystem(fire) end
        function T.Layout(shop)
            local title = Util.Child(shop, 'Title')
            UIUtil.ReSetTweenPosition(title)
            UIUtil.ReSetTweenRotation(title)
            UIUtil.RestGrid(Util.Child(shop, 'View/Grid'))
            UIUtil.RemoveAllChildren(UIUtil.GetChildByName(shop, 'Trash'))
            UIUtil.SetUISpriteName(Util.Child(shop, 'Gem'), 'gem')
            UIUtil.AdjustHeight(UIUtil.GetChildByName(shop, 'UITexture', 'Icon'), 100)
            UIUtil.AdjustHeight(UIUtil.GetChildByName(shop, 'UISprite', 'Gem'), 80)
            UIUtil.UpdateAnchorsAllChildren(shop)
        end";

    [Fact]
    public void FindsChildrenAndComponentsByNameAndTypeNameAndAddsChildren()
    {
        StartGame(Script);
        object[] r = Call("T.Find");
        GameObject bag = (GameObject)r[0];
        Transform grid = bag.transform.Find("Grid"), item3 = grid.Find("Item3");
        // GetUIGameObject puts the new Bag under the 2D UI layer.
        Assert.Same(Scene.instance.uiLayer2D, bag.transform.parent);
        // Item1 to Item3 by number: Item3 has no UISprite, so its slot is null.
        Assert.Equal(new[] { "Item1", "Item2", null }, System.Array.ConvertAll((Component[])r[1], c => c?.name));
        // With true the search reaches Item4 under Grid; the results come in the order Item1,
        // Item4, though Item4 was asked for first.
        Assert.Equal(new[] { "Item1", "Item4" }, System.Array.ConvertAll((Component[])r[2], c => c.name));
        Assert.Same(grid.Find("Label").GetComponent<UILabel>(), r[3]);
        // Asked from bag with true, the Label two levels down is the same component found from
        // Grid.
        Assert.Same(r[3], r[4]);
        // The remaining results are three UISprites under bag (Item1, Item2, Item4) and one
        // Transform on Grid. They also include Item4's sprite picked from Grid's sprites, a
        // UIButton now on Item3, which had no components, and true for the nil given for an
        // unknown type name.
        Assert.Equal(new object[] { 3.0, 1.0, grid.Find("Item4").GetComponent<UISprite>(), item3.GetComponent<UIButton>(), true }, r[5..]);
        Assert.NotNull(r[8]);
        // AddChild with coordinates sets the local position; without them Item3's (5,5,0) is reset
        // to zero.
        Assert.Equal(new Vector3(1, 2, 3), grid.Find("Item1").localPosition);
        Assert.Equal(Vector3.zero, item3.localPosition);
    }

    [Fact]
    public void UIComesFromThePoolWithALuaPanelAndGoesBackOnRecycle()
    {
        // canPool false makes RecycleUI destroy this panel instead of keeping it.
        WriteResource("GUI/Once.prefab", @"{""name"": ""Once"", ""components"": [{""type"": ""Core.Common.LuaPanel"", ""fields"": {""canPool"": false}}]}");
        WriteResource("Texture/Icon.png", "png");
        WriteResource("Effect/UIEffect/Glow.prefab", @"{""name"": ""Glow"", ""children"": [{""name"": ""Spark""}]}");
        StartGame(Script);
        LuaPanel bag = (LuaPanel)Call("T.Get", "Bag")[0];
        bag.transform.localPosition = new Vector3(3, 0, 0);
        // Recycling deactivates the panel and resets its local position, here from (3,0,0) back to
        // zero.
        Call("T.Recycle", bag.gameObject);
        Assert.False(bag.gameObject.activeInHierarchy);
        Assert.Equal(Vector3.zero, bag.transform.localPosition);
        // The next GetUI for Bag hands back the same instance, active again under the 2D UI layer.
        Assert.Same(bag, Call("T.Get", "Bag")[0]);
        Assert.True(bag.gameObject.activeInHierarchy);
        Assert.Same(Scene.instance.uiLayer2D, bag.transform.parent);

        // A panel that may not be pooled is destroyed; the pool being empty, a new Bag is made.
        LuaPanel once = (LuaPanel)Call("T.Get", "Once")[0];
        Call("T.Recycle", once.gameObject);
        GameObject other = (GameObject)Call("T.Get", "Bag", bag.transform)[0];
        FrameLoop.Step();
        // == null is Unity's test for a destroyed object, true after the frame in which the
        // destroy takes effect.
        Assert.True(once == null);
        Assert.Same(bag.transform, other.transform.parent);

        UIWidget widget = bag.transform.Find("Item1").GetComponent<UISprite>();
        object[] r = Call("T.Assets", bag.transform, widget);
        // The texture is loaded by name from Texture/Icon. The Glow effect is placed under the
        // parent with an EffectUIDepthAnchor aimed at the widget with offset 5, and an unknown UI
        // name gives nil.
        Assert.Equal("Icon", ((Texture2D)r[0]).name);
        EffectUIDepthAnchor anchor = ((GameObject)r[1]).GetComponent<EffectUIDepthAnchor>();
        Assert.Equal(new object[] { widget, 5, bag.transform }, new object[] { anchor.target, anchor.offset, anchor.transform.parent });
        Assert.Null(r[2]);
    }

    [Fact]
    public void InstancesKeepThePrefabsWidgetValues()
    {
        WriteResource("GUI/Tip.prefab", @"{""name"": ""Tip"", ""components"": [{""type"": ""UIPanel"", ""fields"": {""depth"": 3}},
            {""type"": ""UILabel"", ""fields"": {""width"": 400, ""pivot"": ""TopLeft"", ""depth"": 5, ""text"": ""hi"", ""color"": [1, 0, 0]}}],
            ""children"": [{""name"": ""Bar"", ""components"": [{""type"": ""UISprite"", ""fields"": {""spriteName"": ""bar"", ""alpha"": 0.5}}, {""type"": ""UISlider"", ""fields"": {""value"": 0.25}}]}]}");
        StartGame(Script);
        GameObject tip = (GameObject)Call("T.Get", "Tip", Scene.instance.uiLayer2D)[0];
        UILabel label = tip.GetComponent<UILabel>();
        // Each value set in the prefab survives instantiation: the label's width, pivot, depth,
        // text and colour, and the panel's depth.
        Assert.Equal((400, UIWidget.Pivot.TopLeft, 5, "hi", Color.red, 3), (label.width, label.pivot, label.depth, label.text, label.color, tip.GetComponent<UIPanel>().depth));
        Transform bar = tip.transform.Find("Bar");
        Assert.Equal(("bar", 0.5f, 0.25f), (bar.GetComponent<UISprite>().spriteName, bar.GetComponent<UISprite>().alpha, bar.GetComponent<UISlider>().value));
    }

    [Fact]
    public void WorldPointsMapThroughTheMainCameraOntoTheUI()
    {
        StartGame(Script);
        Transform target = new GameObject("hp").transform, source = new GameObject("role").transform, o = new GameObject("o").transform;
        // For (0,5,0) a 90 degree view at distance 10 spans 10 units each way, so y 5 is viewport
        // 0.75. The UI camera maps that to 0.5 above its centre at x 10, and WorldToView returns
        // the viewport point with z 0.
        source.position = new Vector3(0, 3, 0);
        // ChangePosInUIRoot is expected to give (-8,2,0): o's (1,2,0) taken relative to the UI
        // root at x 10 is (-9,2,0), then (1,0,0) is added.
        o.position = new Vector3(1, 2, 0);
        // The main camera looks at the origin from 10 away with a 90 degree view; the UI camera at x 10 sees 1 up.
        Assert.Equal(new object[] { "10.00 0.50 0.00", "0.50 0.75 0.00", "-8.00 2.00 0.00", (double)(1280f / 720f),
            GameObject.Find("UIRootPrefab/Camera").GetComponent<UICamera>() }, Call("T.Positions", target, source, o.gameObject));
        // The target lands where (0,5,0) maps, which is the source's height 3 with 2 added.
        Assert.Equal(new Vector3(10, 0.5f, 0), target.position);
    }

    [Fact]
    public void ParticleAndShaderHelpersScaleTimeTintAndOrderAnEffect()
    {
        // Smoke bursts once (emission rate 0) and Flame runs for its duration. Off has emission
        // disabled and a delay of 9, and the body's length leaves it out. Anim gives the whole
        // effect an Animator.
        WriteResource("Fire.prefab", @"{""name"": ""Fire"", ""children"": [{""name"": ""Anim"", ""components"": [{""type"": ""Animator""}]},
            {""name"": ""Body"", ""children"": [
                {""name"": ""Smoke"", ""components"": [{""type"": ""ParticleSystem"", ""fields"": {""loop"": false, ""emissionRate"": 0, ""startDelay"": 0.5, ""startLifetime"": 1.5}}, {""type"": ""MeshRenderer""}]},
                {""name"": ""Flame"", ""components"": [{""type"": ""ParticleSystem"", ""fields"": {""loop"": false, ""startDelay"": 0.5, ""duration"": 2, ""startLifetime"": 1.5, ""startSize"": 2}}, {""type"": ""MeshRenderer""}]},
                {""name"": ""Off"", ""components"": [{""type"": ""ParticleSystem"", ""fields"": {""enableEmission"": false, ""startDelay"": 9}}]}]}]}");
        StartGame(Script);
        GameObject fire = (GameObject)Object.Instantiate(Resources.Load("Fire"));
        Material shared = new Material(Shader.Find("Particles/Additive"));
        shared.SetColor("_TintColor", new Color(0, 0, 1, 0.4f));
        Renderer smoke = fire.transform.Find("Body/Smoke").GetComponent<Renderer>(), flame = fire.transform.Find("Body/Flame").GetComponent<Renderer>();
        // Both renderers share one material, so the tint check can show which material was
        // changed.
        smoke.sharedMaterial = flame.sharedMaterial = shared;
        UITexture uv = new GameObject("uv").AddComponent<UITexture>();

        // The scale factor, then the lengths: the body's longest system (delay + longer of duration and
        // lifetime), the burst alone (delay + lifetime), and unknown with an animator.
        Animator anim = fire.GetComponentInChildren<Animator>();
        // The first value, 2, is the factor ScaleParticleSystem returns. Body gives 0.5 + max(2,
        // 1.5) = 2.5 from Flame, Smoke gives 0.5 + 1.5 = 2.0, and Fire gives -1 because of its
        // Animator.
        Assert.Equal(new object[] { 2.0, 2.5, 2.0, -1.0 }, Call("T.Effect", fire, uv));
        // Pausing sets the Animator's speed to 0, and resuming sets it back to 1.
        Assert.Equal(0f, anim.speed);
        Call("T.Resume", fire);
        Assert.Equal(1f, anim.speed);
        // After the scaling by 2 and the reset with 4, Flame's start size of 2 ends at 1 while
        // Body's transform keeps the scale of 2.
        Assert.Equal(1f, flame.GetComponent<ParticleSystem>().startSize);
        Assert.Equal(2f, fire.transform.Find("Body").localScale.x);
        // The tint lands on the smoke renderer's own material, red with the original 0.4 alpha,
        // while the shared material stays blue.
        Assert.Equal(new Color(1, 0, 0, 0.4f), smoke.sharedMaterial.GetColor("_TintColor"));
        Assert.Equal(new Color(0, 0, 1, 0.4f), shared.GetColor("_TintColor"));
        // Render queues from SetEffectOrder against Item1 and from SetEffectByGo.
        Assert.Equal(new[] { 3002, 4001 }, new[] { smoke.material.renderQueue, flame.material.renderQueue });
        Assert.Equal(new Rect(0.25f, 0.5f, 1, 1), uv.uvRect);
        Assert.Equal(7, fire.GetComponent<EffectUIDepthAnchor>().offset);
    }

    [Fact]
    public void TweensResetGridsRepositionAndWidgetsTakeTheirSize()
    {
        // Title starts at (9,9,0), away from its tweens' from values, and Grid lays out 50×40
        // cells two per line. The atlas defines gem as 40×20, while Gem starts on another sprite
        // name.
        WriteResource("GUI/Shop.prefab", @"{""name"": ""Shop"", ""components"": [{""type"": ""UIPanel""}], ""children"": [
            {""name"": ""Title"", ""position"": [9, 9, 0], ""components"": [{""type"": ""TweenPosition"", ""fields"": {""from"": [0, 50, 0]}}, {""type"": ""TweenRotation"", ""fields"": {""from"": [0, 0, 90]}}]},
            {""name"": ""View"", ""components"": [{""type"": ""UIScrollView""}], ""children"": [{""name"": ""Grid"",
                ""components"": [{""type"": ""UIGrid"", ""fields"": {""cellWidth"": 50, ""cellHeight"": 40, ""maxPerLine"": 2}}],
                ""children"": [{""name"": ""A""}, {""name"": ""B""}, {""name"": ""C""}]}]},
            {""name"": ""Trash"", ""children"": [{""name"": ""Old1""}, {""name"": ""Old2""}]},
            {""name"": ""Icon"", ""components"": [{""type"": ""UITexture""}]},
            {""name"": ""Atlas"", ""components"": [{""type"": ""UIAtlas"", ""fields"": {""spriteList"": [{""name"": ""gem"", ""width"": 40, ""height"": 20}]}}]},
            {""name"": ""Gem"", ""components"": [{""type"": ""UISprite"", ""fields"": {""atlas"": {""path"": ""Atlas""}, ""spriteName"": ""none""}}]}]}");
        StartGame(Script);
        GameObject shop = (GameObject)Call("T.Get", "Shop", Scene.instance.uiLayer2D)[0];
        UITexture icon = shop.transform.Find("Icon").GetComponent<UITexture>();
        UISprite gem = shop.transform.Find("Gem").GetComponent<UISprite>();
        // The 200×100 texture and the atlas sprite supply the aspect ratios that AdjustHeight
        // keeps.
        icon.mainTexture = new Texture2D { width = 200, height = 100 };
        gem.mainTexture = new Texture2D();
        Call("T.Layout", shop);
        // A frame runs before the checks, after which Trash has no children.
        FrameLoop.Step();

        Transform title = shop.transform.Find("Title"), grid = shop.transform.Find("View/Grid");
        // The tweens are reset to their from values: position (0,50,0) and rotation 90 about z.
        Assert.Equal(new Vector3(0, 50, 0), title.localPosition);
        Assert.Equal(90f, title.localEulerAngles.z, 3);
        // Index 2 wraps to the second line: A at the origin, B one cell width right, C one cell
        // height down.
        Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(50, 0, 0), new Vector3(0, -40, 0) },
            new[] { grid.Find("A").localPosition, grid.Find("B").localPosition, grid.Find("C").localPosition });
        Assert.Equal(0, shop.transform.Find("Trash").childCount);
        // AdjustHeight(icon, 100) gives width 100 and height 50 from the 200×100 texture, and
        // AdjustHeight(gem, 80) gives 80 and 40 from the 40×20 sprite.
        Assert.Equal(new[] { 100, 50, 80, 40 }, new[] { icon.width, icon.height, gem.width, gem.height });
    }

    [Fact]
    public void UIScrollViewExRebindsItsFewItemsToTheDataScrolledIntoView()
    {
        // Views sit in two columns of 100×80 items with spacing 10, so a view's x is ±55 and its y
        // is -(40 + 90 × row); the Item child is the template.
        WriteResource("GUI/List.prefab", @"{""name"": ""List"", ""components"": [{""type"": ""UIPanel""}, {""type"": ""UIScrollView"", ""fields"": {""movement"": ""Vertical""}},
            {""type"": ""UIScrollViewEx"", ""fields"": {""_gridSize"": [1, 2], ""_itemSize"": [100, 80], ""_spaceSize"": [10, 10], ""_scrollViewItem"": {""path"": ""Item""}}}],
            ""children"": [{""name"": ""Item"", ""components"": [{""type"": ""UISprite""}]}]}");
        StartGame(Script);
        GameObject list = (GameObject)Call("T.Get", "List", Scene.instance.uiLayer2D)[0];
        List<string> bound = new List<string>();
        UIScrollViewEx ex = list.GetComponent<UIScrollViewEx>();
        // Set twice before the views are made: one set of six.
        ex.SetData(null, 20, 6, (item, data, slot) => bound.Add(slot + ":" + data));
        ex.SetData(null, 20, 6, (item, data, slot) => bound.Add(slot + ":" + data));
        FrameLoop.Run(3);
        Transform root = list.transform.Find("ROOT");
        // The template is hidden and six views are made under a new ROOT, bound to data 0 to 5.
        // View 3 is row 1, column 1: (55, -40 - 90).
        Assert.False(list.transform.Find("Item").gameObject.activeSelf);
        Assert.Equal(6, root.childCount);
        Assert.Equal("0:0,1:1,2:2,3:3,4:4,5:5", string.Join(",", bound));
        Assert.Equal(new Vector3(55, -130, 0), root.GetChild(3).localPosition);

        // Two rows of two scrolled past: the four views that left take the next data at the far end.
        bound.Clear();
        list.transform.localPosition = new Vector3(0, 200, 0);
        FrameLoop.Step();
        Assert.Equal("0:6,1:7,2:8,3:9", string.Join(",", bound));
        // 200 passes two rows of 90, and view 0 now holds data 6 on row 3: (-55, -40 - 270).
        Assert.Equal(new Vector3(-55, -310, 0), root.GetChild(0).localPosition);

        // Past the last line nothing moves; back at the top the first data return in reverse.
        bound.Clear();
        list.transform.localPosition = new Vector3(0, 900, 0);
        FrameLoop.Step();
        list.transform.localPosition = Vector3.zero;
        FrameLoop.Step();
        Assert.Equal("3:3,2:2,1:1,0:0", string.Join(",", bound));

        // Shrunk to three while scrolled: the views go back to the top and show its rows.
        list.transform.localPosition = new Vector3(0, 200, 0);
        FrameLoop.Step();
        bound.Clear();
        ex.UpdateItem(3);
        Assert.Equal("0:0,1:1,2:2", string.Join(",", bound));

        // Grown again: the views hidden by the shrink come back in place with their own rows.
        bound.Clear();
        ex.UpdateItem(20);
        Assert.Equal("0:0,1:1,2:2,3:3,4:4,5:5", string.Join(",", bound));
        Assert.Equal(new Vector3(55, -130, 0), root.GetChild(3).localPosition);

        // Started at data 2: data 6 and 7 take views 0 and 1, where scrolling on looks for them.
        bound.Clear();
        ex.ResetNumAndPosition(20, 2);
        Assert.Equal("0:6,1:7,2:2,3:3,4:4,5:5", string.Join(",", bound));

        // Scrolled to the end of eleven, the same count again binds the rows in view.
        ex.UpdateItem(11);
        list.transform.localPosition = new Vector3(0, 270, 0);
        FrameLoop.Step();
        bound.Clear();
        ex.UpdateItem(11);
        // Eleven data fill five full rows and one item, and 270 scrolls three rows. The bindings
        // then run view 5 with data 5, views 0 to 4 with data 6 to 10, and view 5 with data 5
        // again.
        Assert.Equal("5:5,0:6,1:7,2:8,3:9,4:10,5:5", string.Join(",", bound));

        // Three data in six views, grown to eleven: the three views it never made are made and bound.
        GameObject shortList = (GameObject)Call("T.Get", "List", Scene.instance.uiLayer2D)[0];
        // A second List with three data makes only three of its six views.
        shortList.GetComponent<UIScrollViewEx>().SetData(null, 3, 6, (item, data, slot) => bound.Add(slot + ":" + data));
        FrameLoop.Run(3);
        bound.Clear();
        shortList.GetComponent<UIScrollViewEx>().UpdateItem(11);
        FrameLoop.Run(3);
        Assert.Equal("0:0,1:1,2:2,3:3,4:4,5:5", string.Join(",", bound));
        // View 5 is row 2, column 1: (55, -40 - 180).
        Assert.Equal(new Vector3(55, -220, 0), shortList.transform.Find("ROOT").GetChild(5).localPosition);
    }
}
