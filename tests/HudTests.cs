// The HUD in a level: texts, sliders and pips of game values, the UI groups, the objective arrow, the SUPER
// toggle, the readouts, the counter's sound.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;
using static LookScenes;

/// <summary>
/// Registers the menu scenes before each test, since Saved components are built inside them.
/// </summary>
public class HudTests : World
{
    public HudTests() => MenuScenes.Register();

    /// <summary>
    /// Builds a saved Txt_Help_gui on a Text with the given mode, then lets the caller set its
    /// other fields.
    /// </summary>
    static Txt_Help_gui Txt(Txt_Help_gui.Do doo, System.Action<Txt_Help_gui> inspector)
        => Saved<Txt_Help_gui>(t => { Text(t); t.doo = doo; inspector(t); });

    [Fact]
    public void TextsSlidersAndPipsShowTheGameValuesEachTick()
    {
        var e = Open();
        Host.Run(2f);
        var gm = GameManager.me;
        var money = Txt(Txt_Help_gui.Do.Money, t => (t.str_before, t.use_special_string) = ("$", true));
        var dps = Txt(Txt_Help_gui.Do.dps, t => (t.str_after, t.active_at_end) = ("/s", false));
        var bar = Txt(Txt_Help_gui.Do.car_atk, t => t.use_convert_string_to_BAR = true);
        var counter = Txt(Txt_Help_gui.Do.Money, t => t.instantaner = true);
        var life = Saved<Slider_Help>(s => { Slider(s, 2); (s.doo, s.Grad.start, s.Grad.end) = (Slider_Help.Do.player_life, Color.green, Color.red); });
        // Five pips named pip0 to pip4 under a GroupUi showing life.
        var pips = Saved<GroupUi>(g => { g.doo = GroupUi.Do.life; for (int i = 0; i < 5; i++) On<Image>(g, "pip" + i); });
        (gm.money, e.dps, gm.car[gm.incar].atk, e.scriptplayer.life) = (12500, 2500000, 3, 4);
        Host.Run(0.2f);

        // 12500 with the special string gives "$12.5 K", 2500000 gives "2.50 M" followed by "/s",
        // and a car attack of 3 gives three bar marks, "111".
        Assert.Equal(("$12.5 K", "2.50 M/s", "111"), (money.txt.text, dps.txt.text, bar.txt.text));
        // Life 4 sets both the value and the maximum to 4, and the fill colour is a lerp from
        // green to red at t 0.04.
        Assert.Equal((4f, 4f, Color.Lerp(Color.green, Color.red, 0.04f)), (life.slide.value, life.slide.maxValue, life.fill.color));
        // Life 4 lights four of the five pips with alpha 1 and leaves the last one at 0.
        Assert.Equal(new[] { 1f, 1, 1, 1, 0 }, pips.all.Select(i => i.color.a));
        // The instantaner counter first shows the exact value. After money rises by 25 it counts
        // through the values in between and reaches 12525 within about a second.
        Assert.Equal("12500", counter.txt.text);
        gm.money = 12525;
        Host.Run(0.16f);
        Assert.InRange(int.Parse(counter.txt.text), 12501, 12524);
        Host.Run(1f);
        Assert.Equal("12525", counter.txt.text);
        // Finishing the level hides the dps text, which has active_at_end false, and keeps the
        // money text.
        e.finish("won");
        Host.Run(0.2f);
        Assert.Equal((false, true), (dps.gameObject.activeSelf, money.gameObject.activeSelf));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LinkUiHidesShowsTogglesAndIsolatesItsGroups()
    {
        var g = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
        // Group 0 holds a and b, and group 1 holds c.
        var link = Saved<LinkUi>(l => l.masque = new List<LinkUi.control> { new LinkUi.control { list = g.Take(2).ToList() }, new LinkUi.control { list = g.Skip(2).ToList() } });
        Host.Step();
        // mask_this(1) shows only group 1. mask_inverse(0) then mask_hide(1) leave a and b on and
        // c off.
        link.mask_this(1);
        Assert.Equal(new[] { false, false, true }, g.Select(o => o.activeSelf));
        link.mask_inverse(0);
        link.mask_hide(1);
        Assert.Equal(new[] { true, true, false }, g.Select(o => o.activeSelf));
        // mask_all hides every group, even right after mask_active(1).
        link.mask_active(1);
        link.mask_all();
        Assert.All(g, o => Assert.False(o.activeSelf));
    }

    [Fact]
    public void TheArrowPointsAtTheNearestFinishAndSuperTogglesTheSuperObject()
    {
        var e = Open();
        Host.Run(2f);
        var near = new GameObject("near") { tag = "Finish" };
        // The near target is 5 units to the camera's right, and the far one is at 500 units, so
        // the arrow must choose near.
        near.transform.position = Camera.main.transform.TransformPoint(Vector3.right * 5);
        new GameObject("far") { tag = "Finish" }.transform.position = Vector3.one * 500;
        var arrow = Saved<flechelook>(f => { On<RectTransform>(f); On<Image>(f).enabled = false; f.look_all = true; });
        var super = new GameObject("SUPER");
        var (on, off) = (new Sprite(), new Sprite());
        // The toggle's Image starts on the on sprite, with Image as the off sprite and Image1 as
        // the on sprite.
        var toggle = Saved<set_active>(s => (On<Image>(s).sprite, s.Image, s.Image1) = (on, off, on));
        Host.Run(0.6f);

        Assert.Equal(("near", true), (arrow.na, arrow.img.enabled));
        // A target to the camera's right turns the arrow to 270 degrees about z.
        Assert.Equal(270f, arrow.rec.eulerAngles.z, 3);
        var img = toggle.GetComponent<Image>();
        // Each bt call flips the SUPER object and swaps the sprite; once the level is finished, bt
        // leaves SUPER unchanged.
        toggle.bt();
        Assert.Equal((false, off), (super.activeSelf, img.sprite));
        toggle.bt();
        Assert.Equal((true, on), (super.activeSelf, img.sprite));
        e.isfinish = true;
        toggle.bt();
        Assert.True(super.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReadoutsShowTheShaderLevelTheTiltAndTheMaskedSuperObject()
    {
        var e = Open();
        e.super_obj = new[] { new GameObject("s0"), new GameObject("s1"), new GameObject("s2") };
        var shader = Saved<CheckShader>(c => c.txt = Text(c));
        var tilt = Saved<Special_Input>(s => (s.t1, s.t2) = (Text(s), BattleScenes.Make<Text>("t2")));
        // FastMask with iam 2 leaves only super_obj[2] active.
        Saved<FastMask>(f => f.iam = 2);
        Assert.Equal(new[] { false, false, true }, e.super_obj.Select(o => o.activeSelf));

        SystemInfo.graphicsShaderLevel = 45;
        // Two samples of (1, 2, 0), each lasting 0.5 s, are what both tilt texts show.
        for (int i = 0; i < 2; i++) Host.AddAcceleration(new Vector3(1, 2, 0), 0.5f);
        Host.Step();
        Assert.Equal(("Woohoo, decent shaders supported!", "(1.0, 2.0, 0.0)", "(1.0, 2.0, 0.0)"), (shader.txt.text, tilt.t1.text, tilt.t2.text));
        // Shader level 0 switches the message, and the tilt readout shows zero.
        SystemInfo.graphicsShaderLevel = 0;
        Host.Step();
        Assert.Equal(("!!! no shader!", "(0.0, 0.0, 0.0)"), (shader.txt.text, tilt.t1.text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheCounterSoundsWhenItsNumberChangesOnceReady()
    {
        Open();
        Host.Step();
        // The counter plays its bonus sound once after its first step, and plays the hit sound
        // when disabled.
        var counter = Saved<soundmaker>(s => { Text(s, "0"); (s.son, s.son_ondisable) = (Sonnore.bonus, Sonnore.hit); });
        Host.Step();
        Assert.Equal("bonus", Source(Sonnore.bonus).lastPlayed.name);
        // The clip is renamed so that a later play shows whether the sound was triggered again.
        Source(Sonnore.bonus).clip = new AudioClip { name = "changed" };
        counter.txt.text = "5";
        // A change within half a second still shows the old clip, while a change after waiting
        // another second plays the renamed clip.
        Host.Run(0.5f);
        Assert.Equal("bonus", Source(Sonnore.bonus).lastPlayed.name);
        Host.Run(1f);
        counter.txt.text = "6";
        Host.Step();
        Assert.Equal("changed", Source(Sonnore.bonus).lastPlayed.name);
        counter.gameObject.SetActive(false);
        Assert.Equal("hit", Source(Sonnore.hit).lastPlayed.name);
        Assert.Empty(Host.Errors);
    }
}
