// Scene-building helper: vehicles and riders as the editor leaves them. The garage's first car (Car0, which the level
// spawns at its "Work" point) and first hero get a rigidbody (the hero an animator too) and the script under test;
// the prefab tools get a car model with its suspensions and body models with parts near the wheels.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using static IdleScenes;

public static class VehicleScene
{
    /// <summary>Fits the garage's first car (call it from LevelScene.Open's inspector) with a rigidbody and the script.</summary>
    public static T Car<T>(Action<T> inspector = null) where T : Component => Fit(GameManager.me.car[0].iam, inspector);

    /// <summary>Gives the garage's first hero an animator and a rigidbody, and the script if one is named.</summary>
    public static GameObject Hero<T>(Action<T> inspector = null) where T : Component
    {
        var hero = GameManager.me.perso[0].iam;
        hero.AddComponent<Animator>();
        Fit(hero, inspector);
        return hero;
    }

    static T Fit<T>(GameObject prefab, Action<T> inspector) where T : Component
    {
        if (prefab.GetComponent<Rigidbody>() == null) prefab.AddComponent<Rigidbody>();
        var c = prefab.GetComponent<T>() ?? prefab.AddComponent<T>();
        inspector?.Invoke(c);
        return c;
    }

    /// <summary>DriveCarMe's four wheels and steering wheel.</summary>
    public static void Wheels(DriveCarMe d)
    {
        Transform W(string name) => Kid(d.gameObject, name).transform;
        (d.FL, d.FR, d.RL, d.RR, d.ST) = (W("FL"), W("FR"), W("RL"), W("RR"), W("ST"));
    }

    /// <summary>The on-screen steering wheel.</summary>
    public static Volante Wheel(bool auto_walk) => LevelScene.Add<RectTransform>(Vector3.zero).gameObject.AddComponent<Volante>().With(v => v.auto_walk = auto_walk);

    /// <summary>A horizontal drag step on a handler, as the EventSystem delivers it.</summary>
    public static PointerEventData Drag(float dx) => new PointerEventData(null) { delta = new Vector2(dx, 0) };

    public static T With<T>(this T c, Action<T> set) { set(c); return c; }

    public static GameObject Part(GameObject parent, string name, Vector3 local)
    {
        var go = Kid(parent, name);
        go.transform.localPosition = local;
        return go;
    }

    public static readonly string[] Corners = { "FL", "FR", "RL", "RR" };
    public static readonly Vector3[] Places = { new Vector3(-1, 0, 1.5f), new Vector3(1, 0, 1.5f), new Vector3(-1, 0, -1.5f), new Vector3(1, 0, -1.5f) };

    /// <summary>A car model: a "body" child and four suspensions, each with wheel/rim/tire.</summary>
    public static GameObject CarModel()
    {
        var car = Host.Prefab("car");
        Kid(car, "body");
        for (int i = 0; i < 4; i++) Kid(Kid(Kid(Part(car, "suspension" + Corners[i], Places[i]), "wheel"), "rim"), "tire");
        return car;
    }

    /// <summary>A body model: a roof, hidden brake lights, and four wheel parts a little inside the suspensions.</summary>
    public static GameObject BodyModel(string name)
    {
        var body = Host.Prefab(name);
        Part(body, "roof", Vector3.up);
        Part(body, "break_L", new Vector3(-1, 0.5f, -3));
        for (int i = 0; i < 4; i++) Part(body, "wheel" + Corners[i], Places[i] * 0.9f);
        return body;
    }
}
