// Random names (NameGenDemo, GenerationGameMan), named events (EventTriggerTest, Use), JSON, PropertyReader.
using System;
using System.Collections.Generic;
using System.Linq;
using Lexic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LibraryTests : World
{
    /// <summary>
    /// The demo is pointed at the generator object before one frame runs. The text is expected to
    /// start with an empty line and then hold fifty names, one per line, so splitting on '\n' gives
    /// 51 pieces and the first is empty.
    /// </summary>
    [Fact]
    public void NameGenDemoFillsItsTextWithFiftyNamesOneALine()
    {
        var gen = new GameObject("NameGen");
        gen.AddComponent<NameGenerator>();
        var demo = new GameObject("Names");
        demo.AddComponent<Text>();
        demo.AddComponent<NameGenDemo>().nameGenObject = gen;
        Host.Step();

        var lines = demo.GetComponent<Text>().text.Split('\n');
        Assert.Equal(51, lines.Length);
        Assert.Equal(string.Empty, lines[0]);
        // Every name must be longer than one character and begin with a capital letter.
        Assert.All(lines.Skip(1), n => Assert.True(n.Length > 1 && char.IsUpper(n[0])));
        // More than ten distinct lines out of 51 is a loose check that the names vary, without
        // depending on any particular random sequence.
        Assert.True(lines.Distinct().Count() > 10);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Builds a GenerationGameMan from the GameManager prefab in Resources, with a NameGenerator on
    /// the same object. For each model name it adds that prefab and a matching "&lt;name&gt;
    /// present" prefab, and it switches on hero, car and weapon generation.
    /// </summary>
    static GenerationGameMan Generator(params string[] models)
    {
        var gen = new GameObject("Generation").AddComponent<GenerationGameMan>();
        gen.gg = ((GameObject)Resources.Load("GameManager")).GetComponent<GameManager>();
        gen.namegen = gen.gameObject.AddComponent<NameGenerator>();
        gen.objiam = models.Select(Host.Prefab).ToList();
        gen.objiampresent = models.Select(m => Host.Prefab(m + " present")).ToList();
        gen.Perso = gen.Car = gen.Weapon = true;
        return gen;
    }

    [Fact]
    public void CreateFillsTheHeroCarAndWeaponListsInNameOrderWithNewNames()
    {
        // The models are passed out of alphabetical order, yet every list is expected to come out
        // sorted by model name as A, B, C, D.
        var gen = Generator("C", "A", "D", "B");
        var gm = gen.gg;
        // A car stat is set before create. It must still read 7 afterwards, and weapon 3 must keep
        // atk 1, so a create without stat leaves existing stats alone.
        gm.car[0].atk = 7;
        gen.create();

        foreach (var list in new[] { gm.perso, gm.car, gm.weapon })
        {
            Assert.Equal(new[] { "A", "B", "C", "D" }, list.Select(s => s.iam.name));
            Assert.Equal(list.Select(s => s.iam.name + " present"), list.Select(s => s.iampresent.name));
            // Each generated name must be a single capitalised word made only of letters.
            Assert.All(list, s => Assert.Matches("^[A-Z][a-z]+$", s.name));
        }
        Assert.Equal(7, gm.car[0].atk);
        Assert.Equal(1, gm.weapon[3].atk);
    }

    [Fact]
    public void RandomCreateUsesEachModelOnceWithItsPresenterAndRollsStatsFromOneToNine()
    {
        // The names M00 to M19 sort in the order they were made. So when the sorted hero models
        // equal this array, each model was used exactly once, and the inequality on the next check
        // shows that Rand shuffled them.
        var models = Enumerable.Range(0, 20).Select(i => "M" + i.ToString("00")).ToArray();
        var gen = Generator(models);
        gen.Rand = gen.stat = true;
        gen.create();

        var perso = gen.gg.perso;
        Assert.Equal(models, perso.Select(s => s.iam.name).OrderBy(n => n));
        Assert.NotEqual(models, perso.Select(s => s.iam.name));
        Assert.Equal(perso.Select(s => s.iam.name + " present"), perso.Select(s => s.iampresent.name));
        var stats = perso.Concat(gen.gg.car).Concat(gen.gg.weapon).SelectMany(s => new[] { s.atk, s.def, s.speed, s.nitro }).ToList();
        // With stat on, every atk, def, speed and nitro in the three lists must lie between 1 and
        // 9. More than five distinct values among them rules out a constant roll.
        Assert.All(stats, v => Assert.InRange(v, 1, 9));
        Assert.True(stats.Distinct().Count() > 5);
        Assert.Empty(gen.intlist);
    }

    [Fact]
    public void DebugKeysFireTheirNamedEventsAndANameWithNoEventDoesNothing()
    {
        var fired = NamedEvents.Manager("test", "Spawn", "Destroy", "other");
        new GameObject("Keys").AddComponent<EventTriggerTest>();
        // Each key is held for exactly one frame and then released. The recorded list holds only
        // the three events, so the x key fires nothing and the registered "other" event is never
        // raised.
        foreach (var key in new[] { "q", "o", "p", "x" })
        {
            Host.Press(key);
            Host.Step();
            Host.Release(key);
        }

        Assert.Equal(new[] { "test", "Spawn", "Destroy" }, fired);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UseFiresItsEventByName()
    {
        OpenMenu();
        var fired = NamedEvents.Manager("hit", "dead");
        var use = new GameObject("Use").AddComponent<Use>();
        // With auto_start set, Use fires by itself during the 0.1 s run. Only "hit" is recorded,
        // so the registered "dead" event is not touched and only the chosen Sevent fires.
        use.auto_start = true;
        use.sevent = Use.Sevent.hit;
        Host.Run(0.1f);

        Assert.Equal(new[] { "hit" }, fired);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void JsonParseGivesBackANodeForTheText()
    {
        var node = SimpleJSON.JSON.Parse("{ \"name\": \"Lexa\", \"lvl\": [1, 2.5], \"vip\": true }");

        // ToString gives compact text: the whitespace is dropped, the keys stay in order, and 1,
        // 2.5 and true are written back as numbers and a boolean rather than as quoted strings.
        Assert.Equal("{\"name\":\"Lexa\",\"lvl\":[1,2.5],\"vip\":true}", node.ToString());
    }

    /// <summary>
    /// The subclass has one public field and one auto-property, so getFields and getProperties
    /// should each list exactly one member.
    /// </summary>
    class Hero : PropertyReader
    {
        public int hp = 3;
        public string Name { get; set; }
    }

    [Fact]
    public void PropertyReaderListsASubclassesMembersOnceAndReadsAndWritesByName()
    {
        var hero = new Hero();
        var fields = hero.getFields();

        Assert.Equal(("hp", typeof(int)), fields.Select(v => (v.name, v.type)).Single());
        Assert.Equal(("Name", typeof(string)), hero.getProperties().Select(v => (v.name, v.type)).Single());
        // A second call returns the same list instance, so the fields are expected to be gathered
        // once and then reused.
        Assert.Same(fields, hero.getFields());
        hero.setValue("Name", "Lexa");
        Assert.Equal("Lexa", hero.getValue("Name"));
        // The value written through setValue is visible both through getValue and through the
        // property itself.
        Assert.Equal("Lexa", hero.Name);
    }

    [Fact]
    public void PropertyReaderFailsOnAMissingPropertyName()
    {
        var hero = new Hero();

        // Lookups by name go through properties only. The field "hp", like an unknown name, ends
        // in a NullReferenceException.
        Assert.Throws<NullReferenceException>(() => hero.getValue("hp"));
        Assert.Throws<NullReferenceException>(() => hero.setValue("Missing", 1));
    }
}
