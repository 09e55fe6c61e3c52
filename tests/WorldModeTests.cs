// The hospital (Hospital, Patient), the world map (pays_camera, Pays, SetupVillage), the crowd match (fast_hit).
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldModeTests : World
{
    [Fact]
    public void HospitalSpawnsAPatientPerHeroSendsOneToAStationAndPaysAndSavesByTheStats()
    {
        // A fixed seed makes the rolled hero stats and the patients' choices repeat from run to
        // run.
        Random.InitState(3);
        var h = IdleScenes.Hospital();
        Host.Run(3f);
        var gm = GameManager.me;
        var patients = Object.FindObjectsOfType<Patient>();
        // One patient is spawned for each of the three roster places, and every attack stat is
        // rolled between 28 and 82.
        Assert.Equal(new[] { 0, 1, 2 }, patients.Select(p => p.iam).OrderBy(i => i));
        Assert.All(gm.perso, s => Assert.InRange(s.atk, 28, 82));
        // The camera follows easy.me's patient, and inperso holds that patient's roster index.
        var p = easy.me.iam.GetComponent<Patient>();
        Assert.Same(easy.me.iam, Camera.main.GetComponent<follow>().target);
        Assert.Equal(p.iam, gm.inperso);

        // bonus(0) sends that patient to the station tagged Bonus0 and sets its order flag.
        // Staying in the station's trigger clears the flag and adds 5 attack.
        h.bonus(0);
        var station = GameObject.FindWithTag("Bonus0");
        Assert.Equal(station.transform.position, p.nav.destination);
        Host.Run(1f);
        Assert.True(p.order);
        int atk = gm.perso[p.iam].atk;
        p.SendMessage("OnTriggerStay", station.GetComponent<Collider>());
        Assert.False(p.order);
        Assert.Equal(atk + 5, gm.perso[p.iam].atk);

        // After eight more seconds every patient is heading to one of the beds tagged Respawn.
        Host.Run(8f);
        var beds = GameObject.FindGameObjectsWithTag("Respawn").Select(b => b.transform.position).ToList();
        Assert.All(patients, q => Assert.Contains(q.nav.destination, beds));
        // next_cam moves the camera to a different patient.
        h.next_cam();
        Assert.NotSame(p.gameObject, Camera.main.GetComponent<follow>().target);
        // Within 20 steps the money must equal the sum of attack, defence, speed and nitro over
        // the whole roster.
        bool paid = false;
        for (int i = 0; i < 20 && !paid; i++)
        {
            Host.Step();
            paid = gm.money == gm.perso.Sum(s => s.atk + s.def + s.speed + s.nitro);
        }
        Assert.True(paid);
        // Nothing is saved yet. After 51 s of 0.1 s steps, inperso has been saved.
        Assert.False(ES2.Exists("inperso"));
        Host.Run(51f, 0.1f);
        Assert.Equal(gm.inperso, ES2.Load<int>("inperso"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AVisitorWithNoRosterPlaceWalksTheHospitalWithoutErrors()
    {
        IdleScenes.Hospital();
        var visitor = new GameObject("visitor");
        visitor.AddComponent<Animator>();
        // An iam of -1 gives the patient no roster place. The hospital must still run without
        // errors.
        visitor.AddComponent<Patient>().iam = -1;
        Host.Run(1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WorldMapShowsTheChosenCityBrowsesCountriesAndStartLoadsLevel1()
    {
        var map = IdleScenes.WorldMap();
        var gm = GameManager.me;
        Host.Step();
        (gm.lvl[1], gm.lvl_star[1], gm.money) = (120, 2, 77);
        Assert.InRange(map.select, 0, 1);
        Assert.Equal(map.lvl[map.select].name, map.txt_city.text);

        // Selecting index 0 shows Paris, France, best 0 and 77 gold. It uses the fallback flag,
        // hides the star and places the map 3 units above Paris.
        map.select = 0;
        Host.Step();
        var paris = GameObject.Find("Paris").transform;
        Assert.Equal(("Paris", "France", "Best: 0", "77"), (map.txt_city.text, map.txt_pays.text, map.BestScore.text, map.txt_gold.text));
        Assert.Same(map.fake_flag, map.flag.sprite);
        Assert.Equal(paris.localPosition + paris.up * 3, map.transform.position);
        Assert.False(map.Star.activeSelf);

        // Each button is held for two steps and released for one. With two cities, "droite" cycles
        // Tokyo, Paris, and "gauche" goes back to Tokyo.
        foreach (var (button, city) in new[] { ("droite", "Tokyo"), ("droite", "Paris"), ("gauche", "Tokyo") })
        {
            ETCInput.SetButton(button, true);
            Host.Step();
            Host.Step();
            ETCInput.SetButton(button, false);
            Host.Step();
            Assert.Equal(city, map.txt_city.text);
        }
        // Tokyo shows level 1's data: Japan's flag, best 120, two white star images and the star
        // shown.
        Assert.Equal(("Japan", "Best: 120"), (map.txt_pays.text, map.BestScore.text));
        Assert.Same(GameObject.Find("Japan").GetComponent<Pays>().flag, map.flag.sprite);
        Assert.Equal(2, map.BestStart.all.Count(i => i.color == Color.white));
        Assert.True(map.Star.activeSelf);

        // START shows the loading screen first. On the next step it loads Level1 and sets inlevel
        // to 1.
        ETCInput.SetButton("START", true);
        Host.Step();
        Assert.True(map.Loading.activeSelf);
        Host.Step();
        Assert.Equal(("Level1", 1), (SceneManager.GetActiveScene().name, gm.inlevel));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SetupVillageNamesTheGameControllersByIndexWhenReadyIsTicked()
    {
        // Three houses are tagged GameController. Their names stay unchanged until ready is
        // ticked.
        var houses = Enumerable.Range(0, 3).Select(i => new GameObject("house") { tag = "GameController" }).ToList();
        var setup = new GameObject("Setup").AddComponent<SetupVillage>();
        Host.Step();
        Assert.All(houses, h => Assert.Equal("house", h.name));

        // Ticking ready names the houses "0" to "2" and clears the flag.
        setup.ready = true;
        Host.Step();
        Assert.Equal(new[] { "0", "1", "2" }, houses.Select(h => h.name).OrderBy(n => n));
        Assert.False(setup.ready);
    }

    [Fact]
    public void CrowdMatchRerollsAUnitOnAHitAndDoublesTheScoreWhenAllMatch()
    {
        // After 1.6 s each unit wears material a and has scale z × 0.5 + 1 (z = 2 gives 2). Each
        // has played "up." plus b and is ready.
        Random.InitState(5);
        var crowd = IdleScenes.Crowd(3);
        Host.Run(1.6f);
        Assert.All(crowd, u =>
        {
            Assert.Same(u.mat[u.a], u.skin.material);
            Assert.Equal(u.z * 0.5f + 1, u.transform.localScale.x);
            Assert.Equal("up." + u.b, u.meca.lastPlayed);
            Assert.True(u.ready);
        });

        var first = crowd[0];
        int before = 0;
        // For each unit after the first, hit 2 rerolls its material index until it matches the
        // first unit's, then hit 4 rerolls z. Every reroll must show the new material.
        foreach (var u in crowd.Skip(1))
            foreach (var (hit, same) in new (int, System.Func<bool>)[] { (2, () => u.a == first.a), (4, () => u.z == first.z) })
                while (!same())
                {
                    before = easy.me.score;
                    u.SendMessage("hitme", hit);
                    Assert.Same(u.mat[u.a], u.skin.material);
                }
        // The last matching hit ends the run as a win. It adds 2 × 2 × 10 = 40 to the score read
        // before it, then doubles it: from 100 the score ends at 280.
        Assert.True(easy.me.youwin && easy.me.isfinish);
        Assert.Equal((before + 2 * 2 * 10) * 2, easy.me.score);
        Assert.Empty(Host.Errors);
    }
}
