// saveProgress then LoadData in a fresh world gives back the progress and the car/hero/weapon entries.
using UnityEngine;
using Xunit;

public class SaveTests : World
{
    [Fact]
    public void SavedProgressComesBackInANewWorld()
    {
        OpenMenu();
        var gm = GameManager.me;
        gm.money = 4321;
        gm.gemme = 77;
        gm.lvl[3] = 950;
        gm.lvl_star[3] = 2;
        gm.inlevel = 4;
        gm.car[1].igot = true;
        gm.car[1].atk = 4;
        gm.perso[2].level = 3;
        gm.weapon[1].igot = true;
        gm.weapon[1].atk = 5;
        gm.weapon[1].nitro = 6;
        gm.perso[2].igot = true;
        (gm.incar, gm.inperso, gm.inweapon) = (1, 2, 1);
        // saveProgress runs as a coroutine, and the one-second run lets it finish before the
        // restart.
        gm.StartCoroutine(gm.saveProgress());
        Host.Run(1f);

        // After Restart, gm is read again from GameManager.me because a new world has been built.
        Restart();
        OpenMenu();
        gm = GameManager.me;

        // Each value set before saving, including the selected car, hero and weapon indices, must
        // come back unchanged.
        Assert.Equal(4321, gm.money);
        Assert.Equal(77, gm.gemme);
        Assert.Equal(950, gm.lvl[3]);
        Assert.Equal(2, gm.lvl_star[3]);
        Assert.Equal(4, gm.inlevel);
        Assert.True(gm.car[1].igot);
        Assert.Equal(4, gm.car[1].atk);
        Assert.Equal(3, gm.perso[2].level);
        Assert.True(gm.weapon[1].igot);
        Assert.Equal(5, gm.weapon[1].atk);
        Assert.Equal(6, gm.weapon[1].nitro);
        Assert.Equal((1, 2, 1), (gm.incar, gm.inperso, gm.inweapon));
        Assert.Empty(Host.Errors);
    }
}
