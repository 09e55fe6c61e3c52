// The looks: ChangeLook and its buy buttons, picks by level, the ambiance, animated materials and effects,
// the team colour, growing up, particles and animation overrides.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IdleScenes;
using static LevelScene;
using static LookScenes;

public class LookTests : World
{
    /// <summary>
    /// The materials are named m0, m1 and so on, so the assertions can tell them apart by name.
    /// </summary>
    static Material[] Mats(int n) => Enumerable.Range(0, n).Select(i => new Material { name = "m" + i }).ToArray();
    /// <summary>
    /// Inactive objects named o0, o1 and so on, made as children of parent when one is given, so a
    /// test can check which ones a component switches on.
    /// </summary>
    static GameObject[] Hidden(int n, GameObject parent = null)
        => Enumerable.Range(0, n).Select(i => { var o = parent ? Kid(parent, "o" + i) : new GameObject("o" + i); o.SetActive(false); return o; }).ToArray();

    [Fact]
    public void ChangeLookDressesByLevelHeroAndWeapon()
    {
        OpenMenu();
        var gm = GameManager.me;
        (gm.inlevel, gm.inperso, gm.inweapon, gm.perso[1].atk) = (4, 1, 2, 5);
        var (mats, spr, hand) = (Mats(3), new[] { new Sprite(), new Sprite(), new Sprite() }, new GameObject("hand").transform);
        // This look is driven by level. It has a body renderer and a skin renderer on child
        // objects, an Animator whose IK bone is the hand transform, and a Gun prefab to place in
        // that hand.
        var level = Saved<ChangeLook>(c =>
        {
            (c.bylevel, c.take_mesh, c.mat, c.spr, c.Ikobj) = (true, true, mats, spr, Host.Prefab("Gun"));
            (c.img, c.meca) = (On<Image>(c, "icon"), On<Animator>(c));
            On<MeshRenderer>(c, "body");
            On<SkinnedMeshRenderer>(c, "skin");
            c.meca.SetBoneTransform(c.Ikpos, hand);
        });
        // This look follows the hero and weapon and creates a weapon. It has three hidden masks
        // under a masks prefab, and the image sits on the look's own object.
        var hero = Saved<ChangeLook>(c => (c.inperso, c.inweapon, c.create_weapon, c.mat, c.spr, c.obj_mask, c.img) = (true, true, true, mats, spr, Hidden(3, Host.Prefab("masks")), On<Image>(c)));
        Host.Run(0.1f);

        // At level 4 the level look takes index 1 for the body material, the skin material and the
        // icon. The Gun copy is parented under the IK hand.
        Assert.Equal((mats[1], mats[1], spr[1]), (level.MeshRender.material, level.skin.material, level.img.sprite));
        Assert.Equal("Gun(Clone)", hand.GetChild(0).name);
        // gm.inweapon ends at 5, the atk given to hero 1, while the mask clone o2 and the icon
        // spr[2] still follow weapon 2, the value set before the run. The mask clone is parented
        // under the hero look.
        Assert.Equal((1, "o2(Clone)", hero.transform, 5), (hero.Select, hero.gotmask.name, hero.gotmask.transform.parent, gm.inweapon));
        Assert.Same(spr[2], hero.img.sprite);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheCustomisationSlidersSetBlendShapesAndTheBuyButtonsChangeLook()
    {
        Open();
        Host.Step();
        var gm = GameManager.me;
        // A disabled slider template with a Text label child. fast_button is expected to copy it
        // under root, one copy per blend shape of the mesh.
        var template = BattleScenes.Make<Slider>("slider");
        template.maxValue = 100;
        On<Text>(template, "label");
        template.gameObject.SetActive(false);
        var mats = Mats(3);
        var look = Saved<ChangeLook>(c => { (c.mat, c.mesh) = (mats, new Mesh { blendShapes = { "fat", "tall", "old" } }); On<SkinnedMeshRenderer>(c, "skin"); });
        look.gotmask = new GameObject("worn");
        var bt = Saved<fast_button>(f => (f.slid, f.root, f.buymask, f.buycolor) = (template, new GameObject("root"), BattleScenes.Make<Button>("mask"), BattleScenes.Make<Button>("color")));
        Host.Run(0.1f);

        var sliders = bt.root.GetComponentsInChildren<Slider>();
        // The copies are named 0, 1 and 2 after the three blend shapes, and each label shows its
        // shape's name, so slider 1 reads "tall".
        Assert.Equal(new[] { "0", "1", "2" }, sliders.Select(s => s.name));
        Assert.Equal("tall", sliders[1].GetComponentInChildren<Text>().text);
        // Moving slider 1 to 40 writes a weight of 40 to blend shape 1 and stores 40 in
        // custom_skin[1].
        sliders[1].value = 40;
        Assert.Equal((40f, 40), (look.skin.GetBlendShapeWeight(1), gm.custom_skin[1]));
        // Starting from 40, adding 70 would give 110 on shape 1, but it reads 100. Shape 2, which
        // started at 0, reads 70. cacul_poids then reports "Weight180".
        look.addpoids(70);
        Assert.Equal((100f, 70f), (look.skin.GetBlendShapeWeight(1), look.skin.GetBlendShapeWeight(2)));
        look.cacul_poids();
        Assert.Equal("Weight180", easy.me.info);

        // The colour button moves the hero to index 1 and reskins with mats[1]. The mask button
        // sets inweapon to -1 and removes the worn mask object.
        MenuScenes.Click(bt.buycolor.gameObject);
        Assert.Equal((1, mats[1]), (gm.inperso, look.skin.material));
        MenuScenes.Click(bt.buymask.gameObject);
        Assert.Equal((-1, 0), (gm.inweapon, Count("worn")));
        // With inweapon at -1, a new look shows none of its masks and leaves its icon sprite null.
        var armed = Saved<ChangeLook>(c => (c.inweapon, c.obj_mask, c.spr, c.img) = (true, Hidden(2), new[] { new Sprite() }, On<Image>(c)));
        Host.Run(0.1f);
        Assert.Equal((false, null), (armed.obj_mask.Any(o => o.activeSelf), armed.img.sprite));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelPicksShowObjectsAndMaterialsAndHideListShowsOneOfEachList()
    {
        OpenMenu();
        GameManager.me.inlevel = 4;
        var shown = Saved<HideBylvl>(h => (h.mat, h.obj, h.obj_by_lvl) = (Hidden(3), Hidden(2), true));
        // The renderer starts with materials m0 and m1, and onmat is slot 1. The result m0, m2
        // means only slot 1 was replaced with a pick from mat.
        var painted = Saved<matbylvl>(m => (m.mat, m.bylvl, m.plus, m.onmat, On<MeshRenderer>(m).materials) = (Mats(3), true, 1, 1, Mats(2)));
        var l = Enumerable.Range(0, 7).Select(i => Hidden(2).ToList()).ToArray();
        var hide = Saved<hideList>(h => (h.on1, h.on2, h.on3, h.on4, h.on5, h.on6, h.on7) = (l[0], l[1], l[2], l[3], l[4], l[5], l[6]));
        Host.Step();

        // At level 4, HideBylvl switches on mat[1] and obj[0] and leaves every other object
        // hidden.
        Assert.Equal(new[] { false, true, false, true, false }, shown.mat.Concat(shown.obj).Select(o => o.activeSelf));
        Assert.Equal(new[] { "m0", "m2" }, painted.GetComponent<Renderer>().materials.Select(m => m.name));
        // create runs twice, and each time exactly one object per list is active. So the second
        // call must hide the first pick rather than add a second one.
        for (int i = 0; i < 2; i++)
        {
            hide.create();
            Assert.All(l, list => Assert.Single(list, o => o.activeSelf));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheAmbianceColoursFogLightSkyAndCameraByLevelAndBlendsByDistance()
    {
        Open();
        GameManager.me.inlevel = 4;
        Host.Step();
        var fog = new[] { Color.red, Color.green, Color.blue };
        var (sky, tex, painted, son) = (Mats(2), new[] { new Texture2D(), new Texture2D() }, Mats(2), BattleScenes.Make<AudioSource>("wind"));
        var amb = Saved<ambiance>(a =>
        {
            (a.onstart, a.use_colfog, a.colfog, a.change_fog, a.change_sky, a.change_Backround_Camera) = (true, true, fog, true, true, true);
            (a.sky, a.TextureMat, a.mat_color, a.lighting, a.playsound) = (sky, tex.ToList(), painted, BattleScenes.Make<Light>("sun"), new Vector2(1, 2));
            a.son.Add(son);
        });
        Host.Step();
        // With three fog colours at level 4, green is used for both the fog and the camera
        // background. The sky and the MatCap texture take index 0 of their two-entry arrays.
        Assert.Equal((Color.green, Color.green, sky[0], tex[0]), (RenderSettings.fogColor, Camera.main.backgroundColor, RenderSettings.skybox, Shader.GetGlobalTexture("MatCap")));
        // The light takes the level colour blended halfway to white.
        Assert.Equal(Color.Lerp(Color.green, Color.white, 0.5f), amb.lighting.color);
        // Each painted material gets a colour that appears in RandColor.
        Assert.All(painted, m => Assert.Contains(m.color, amb.RandColor));
        // After two seconds, within the playsound window of (1, 2), the wind source must be
        // playing.
        Host.Run(2f);
        Assert.True(son.isPlaying);

        // The ambient colour is reset to black, so the blend on the next frame starts from a known
        // value.
        RenderSettings.ambientSkyColor = Color.black;
        Saved<ambiance>(a => (a.Active_Update, a.change_ambiance, a.colambiance, a.distance_change, a.TextureMat) = (true, true, fog, 10, tex.ToList()));
        Host.Step();
        // A distance of √200, about 14.14, divided by distance_change 10 gives 1.414, and
        // subtracting one leaves the expected value of about 0.414.
        Assert.Equal(Mathf.Sqrt(200) / 10 - 1, Shader.GetGlobalFloat("_lerp"), 4);
        Assert.Equal((tex[1], tex[0]), (Shader.GetGlobalTexture("_ambiance"), Shader.GetGlobalTexture("_ambiance2")));
        var ambient = RenderSettings.ambientSkyColor;
        // After one frame the ambient colour has moved only a small step from black toward blue,
        // the third colour in the list, so the blend is gradual.
        Assert.Equal((0f, 0f), (ambient.r, ambient.g));
        Assert.InRange(ambient.b, 0.0001f, 0.05f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MaterialsAndEffectsAnimateAndBadgesTakeTheTeamColour()
    {
        Open();
        Host.Run(2f);
        var glow = Saved<materialemision>(m => On<MeshRenderer>(m));
        var uv = Saved<UVmove>(u => { u.speed = 2; On<MeshRenderer>(u); });
        var badge = Kid(GameObject.Find("Boss"), "badge").AddComponent<SpriteRenderer>();
        On<Team_Color>(badge);
        // Each effect gets a red Image and one loop, and uses the same vector as both its move
        // target and its rotation target.
        HotEnable Fx(HotEnable.Do d, Vector3 to) => Saved<HotEnable>(h => (h.me, h.move_to, h.rotate_to, h.loop, On<Image>(h).color) = (d, to, to, 1, Color.red));
        var (move, from, fade, spin) = (Fx(HotEnable.Do.move, Vector3.forward * 5), Fx(HotEnable.Do.movefrom, Vector3.up * 4), Fx(HotEnable.Do.fade, default), Fx(HotEnable.Do.rotation, Vector3.up * 90));
        Host.Run(0.3f);
        // The emission is yellow scaled by a ping-pong of the current time, converted to gamma
        // space.
        Assert.Equal(Color.yellow * Mathf.LinearToGammaSpace(Mathf.PingPong(Time.time, 1)), glow.mat.GetColor("_EmissionColor"));
        // A SpriteRenderer placed under the Boss takes blue from Team_Color.
        Assert.Equal(Color.blue, badge.color);
        // After 0.3 s the movefrom effect is partway between its start height of 4 and zero.
        Assert.InRange(from.transform.position.y, 0.1f, 3.9f);
        Host.Run(2.8f);
        // After 3.1 s of running, a speed of 2 gives a texture offset of 6.2.
        Assert.Equal(6.2f, uv.r.material.mainTextureOffset.y, 3);
        // Once the effects finish, move rests at (0, 0, 5), movefrom is back at zero, and fade has
        // gone from red to white.
        Assert.Equal((new Vector3(0, 0, 5), Vector3.zero, Color.white), (move.transform.position, from.transform.position, fade.GetComponent<Image>().color));
        Assert.Equal(90f, spin.transform.eulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClicksGrowThePlayerMoveTheCameraAndScaleNewEffects()
    {
        var e = Open();
        Host.Run(2f);
        // Growup gets 51 camera positions, a Text on its own object, and a separate camera
        // transform.
        var grow = Saved<Growup>(g => (g.y, g.z, g.camvv, g.txt, g.vv) = (1, 2, new Vector3[51], Text(g), new GameObject("cam").transform));
        e.OnClick();
        e.OnClick();
        Host.Run(0.5f);
        // Two clicks give "Level 2", a camera local position of (0, 3, -6) and a player scale of
        // 2.
        Assert.Equal(("Level 2", new Vector3(0, 3, -6), Vector3.one * 2), (grow.txt.text, grow.vv.localPosition, e.scriptplayer.transform.localScale));
        var effect = Host.Prefab("Effect");
        effect.AddComponent<particuleScale>();
        Kid(effect, "sparks").AddComponent<ParticleSystem>();
        // A copy of the effect made after the player has grown starts its particles at size 3.
        Assert.Equal(3f, Object.Instantiate(effect).GetComponentInChildren<ParticleSystem>().startSize);
        grow.lvl = 50;
        e.OnClick();
        // At lvl 50 a click leaves the level at 50, so growth stops there.
        Assert.Equal(50, grow.lvl);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SmokeFollowsSpeedAndOverridesReplaceNamedClips()
    {
        var smoke = Host.Prefab("Smoke");
        smoke.AddComponent<ParticleSystem>();
        Host.AddResource("Smoke", smoke);
        var car = Saved<ParticuleMagnitude>(p => (p.big, p.cout, p.son) = (10, 3, On<AudioSource>(p)));
        Host.Run(1.1f);
        int before = car.party.emitted;
        Host.Step();
        // After 1.1 s the Smoke system is in place. While the car stands still a frame emits
        // nothing and the sound volume is 0.
        Assert.Equal((before, 0f), (car.party.emitted, car.son.volume));
        for (int i = 0; i < 3; i++) { car.transform.position += Vector3.forward; Host.Step(); }
        // Moving one unit per frame for three frames adds 12 particles, raises the volume to 1 and
        // gives a Magnitude of 50.
        Assert.Equal((before + 12, 1f, 50f), (car.party.emitted, car.son.volume, car.Magnitude));

        var (animator, run) = (BattleScenes.Make<Animator>("hero"), new AnimationClip());
        var basic = animator.runtimeAnimatorController = new RuntimeAnimatorController();
        var over = Saved<AnimationClipOverrides>();
        // The override entry type is a private nested class, so the array and its single entry are
        // built by reflection and then filled through Set.
        var entries = System.Array.CreateInstance(typeof(AnimationClipOverrides).GetNestedType("AnimationClipOverride", System.Reflection.BindingFlags.NonPublic), 1);
        entries.SetValue(System.Activator.CreateInstance(entries.GetType().GetElementType()), 0);
        Set(entries.GetValue(0), "clipNamed", "Run");
        Set(entries.GetValue(0), "overrideWith", run);
        Set(over, "clipOverrides", entries);
        over.Init(animator);
        var ctrl = Assert.IsType<AnimatorOverrideController>(animator.runtimeAnimatorController);
        // Init swaps in an override controller that wraps the original controller and maps "Run"
        // to the new clip.
        Assert.Equal((basic, run), (ctrl.runtimeAnimatorController, ctrl["Run"]));
    }
}
