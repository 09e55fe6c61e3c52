// The sound manager kept from the menu into a level: kinds, one-shots, busy sources, its mixer group; sfx's effect.
using UnityEngine;
using Xunit;
using static LevelScene;
using static LookScenes;

public class SoundTests : World
{
    public SoundTests() => MenuScenes.Register();

    [Fact]
    public void TheMenusSoundManagerPlaysKindsAndOneShotsInALevelAndLeavesABusySourceUnlessForced()
    {
        OpenMenu();
        var son = Sonman.me;
        // The sound manager created in the menu is the same instance after the level opens, and
        // all its sources output to the sfx mixer group.
        Open();
        Host.Step();
        Assert.Same(son, Sonman.me);
        Assert.All(son.GetComponentsInChildren<AudioSource>(), s => Assert.Equal("sfx", s.outputAudioMixerGroup.name));

        var atk = Source(Sonnore.atk);
        // play_sound plays the atk clip with pitch between 0.9 and 1.1 and volume between 0.6 and
        // 0.8. Sonnore.nothing plays without logging an error.
        son.play_sound(Sonnore.atk, Vector3.zero);
        Assert.Equal("atk", atk.lastPlayed.name);
        Assert.InRange(atk.pitch, 0.9f, 1.1f);
        Assert.InRange(atk.volume, 0.6f, 0.8f);
        son.play_sound(Sonnore.nothing);

        son.oneshot(sonone.buynot);
        son.oneshot(sonone.money);
        son.sound_click();
        // buynot plays its own source, money plays the action source and sound_click plays
        // son_push_bonus. The buy source stays silent.
        Assert.True(son.buynot.isPlaying && son.action.isPlaying && son.son_push_bonus.isPlaying);
        Assert.False(son.buy.isPlaying);

        var hit = Source(Sonnore.hit);
        // While the hit source is busy, play_sound does not restart it with the new clip. Only
        // with force_play set does "again" play.
        hit.Play();
        hit.clip = new AudioClip { name = "again" };
        son.play_sound(Sonnore.hit);
        Assert.Equal("hit", hit.lastPlayed.name);
        son.force_play = true;
        son.play_sound(Sonnore.hit);
        Assert.Equal("again", hit.lastPlayed.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SfxSpawnsItsEffectWhereItStandsForThreeSeconds()
    {
        var spark = Host.Prefab("Spark");
        var maker = Add<sfx>(new Vector3(1, 2, 3), s => s.obj = spark);
        // sf spawns the Spark at the maker's position, and the Spark is gone three seconds later.
        maker.sf();
        Host.Step();
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Spark(Clone)").transform.position);
        Host.Run(3f);
        Assert.Equal(0, Count("Spark(Clone)"));
    }
}
