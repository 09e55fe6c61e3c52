/*
 * Colours the scene from per-level or random palettes. At start it picks a base colour and from it
 * sets the fog, light, camera background and skybox, and tints materials and sprites with darker,
 * lighter and jittered variants. It can also start a self-repeating random ambient sound loop.
 * With Active_Update, each frame derives a band index from the camera's distance to the world
 * origin; it eases fog, ambient and light toward that band's colour and publishes two adjacent
 * ambience textures plus a blend factor as global shader values.
 */
using System.Collections.Generic;
using UnityEngine;

public class ambiance : MonoBehaviour
{
    public bool onstart;

    public Color Darker;
    public Color Lighter;
    public Color[] collight;
    public Color[] colambiance;
    public Color[] colfog;

    public Material[] mat;
    public Material[] sky;
    public Light lighting;

    public bool random ;

    public Material matmap;
    public Texture2D[] colormat;

    public bool change_ambiance;
    public bool change_fog;
    public bool change_sky;
    public bool change_Backround_Camera;

    public Color cfog;
    public Color maincolor;
    public Color cdark;
    public Color clight;
    public Color crand;

    public float lerp_dark_light = 0.1f;

    public SpriteRenderer[] sprite_color;
    public Material[] mat_color;
    public List<Color> RandColor;
    public List<Texture2D> TextureMat;

    public bool Active_Update;

    public List<AudioSource> son;
    public Vector2 playsound;

    public bool use_colight;
    public bool use_colambiance;
    public bool use_colfog;

    public Color[] main_color;
    public float distance_change = 75f;
    public float lerp;
    public int select;

    public Shader shade;

    /// <summary>
    /// The MatCap global texture is always chosen by level, so TextureMat must not be empty.
    /// </summary>
    void Start()
    {
        if (onstart)
        {
            restart_ambiance();
        }

        if (Active_Update)
        {
            Texture2D a = TextureMat[select % TextureMat.Count];
            Texture2D b = TextureMat[(select + 1) % TextureMat.Count];
            Shader.SetGlobalTexture("_ambiance", a);
            Shader.SetGlobalTexture("_ambiance2", b);
        }

        Shader.SetGlobalTexture("MatCap", TextureMat[GameManager.me.inlevel % TextureMat.Count]);

    }

    void restart_ambiance()
    {

        // When several flags are set the last one wins, so use_colfog takes priority. With none
        // set, main_color keeps its inspector value.
        if (use_colight)
        {
            main_color = collight;
        }

        if (use_colambiance)
        {
            main_color = colambiance;
        }

        if (use_colfog)
        {
            main_color = colfog;
        }

        if (random)
        {
            cfog = main_color[Random.Range(0, main_color.Length)];
            if (change_sky)
            {
                RenderSettings.skybox = sky[Random.Range(0, sky.Length)];
            }
        }
        else
        {
            if (change_sky)
            {
                RenderSettings.skybox = sky[GameManager.me.inlevel % sky.Length];
            }
            cfog = main_color[GameManager.me.inlevel % main_color.Length];
        }

        // The dark, light and jittered variants each move lerp_dark_light of the way from the base
        // colour toward their target. The jitter is ±0.1 per channel, clamped to 0..1.
        maincolor = cfog;
        cdark = Color.Lerp(maincolor, Darker, lerp_dark_light);
        clight = Color.Lerp(maincolor, Lighter, lerp_dark_light);
        crand = Color.Lerp(maincolor, new Color(Mathf.Clamp(maincolor.r + Random.Range(-0.1f, 0.1f), 0f, 1f), Mathf.Clamp(maincolor.g + Random.Range(-0.1f, 0.1f), 0f, 1f), Mathf.Clamp(maincolor.b + Random.Range(-0.1f, 0.1f), 0f, 1f)), lerp_dark_light);

        // The variants are appended to whatever RandColor already holds, so inspector colours
        // remain candidates for the tints.
        RandColor.Add(cdark);
        RandColor.Add(clight);
        RandColor.Add(crand);

        if (lighting != null)
        {
            lighting.color = Color.Lerp(cfog, Color.white, 0.5f);
        }

        if (change_fog)
        {
            RenderSettings.fogColor = cfog;

        }

        if (change_Backround_Camera)
        {
            Camera.main.backgroundColor = cfog;
        }

        foreach (Material a in mat_color)
        {
            a.color = RandColor[Random.Range(0, RandColor.Count)];
        }

        if (sprite_color.Length > 0)
        {
            foreach (SpriteRenderer spr in sprite_color)
                spr.color = RandColor[Random.Range(0, RandColor.Count)];
        }

        if (playsound != Vector2.zero)
        {
            Invoke("doson", Random.Range(playsound.x, playsound.y));
        }
    }

    /// <summary>
    /// Reschedules itself each time, so the loop runs for the life of the component. A randomly
    /// picked source that is already playing is skipped.
    /// </summary>
    public void doson()
    {
        AudioSource source = son[Random.Range(0, son.Count)];
        source.pitch = Random.Range(0.9f, 1.1f);
        source.volume = Random.Range(0.6f, 0.8f);
        if (!source.isPlaying)
        {
            source.Play();
        }

        Invoke("doson", Random.Range(playsound.x, playsound.y));
    }

    public GameObject mesh;
    public float now;

    void Update()
    {
        if (!Active_Update)
        {
            return;
        }
        // Example: at distance 180 with distance_change 75, stage is 2.4, so select is 2 and lerp
        // is 0.4. Colours move by lerp × deltaTime each frame, which means they barely move at the
        // start of a band.
        float _distance = Vector3.Distance(Camera.main.transform.position, Vector3.zero);

        float stage = _distance / distance_change;
        float wholePart = Mathf.Floor(stage);
        lerp = Mathf.Abs(wholePart - stage);

        select = (int)wholePart;

        Shader.SetGlobalFloat("_lerp", lerp);

        cfog = colambiance[(GameManager.me.inlevel + select) % colambiance.Length];
        maincolor = Color.LerpUnclamped(maincolor,cfog , lerp * Time.deltaTime);

        if (lighting != null)
        {
            lighting.color = Color.LerpUnclamped(lighting.color, Color.LerpUnclamped(cfog, Lighter, lerp_dark_light), lerp * Time.deltaTime);
        }
        if (change_fog)
        {
            RenderSettings.fogColor = Color.LerpUnclamped(RenderSettings.fogColor, cfog, lerp * Time.deltaTime);
        }

        if (change_ambiance)
        {
            RenderSettings.ambientSkyColor = Color.LerpUnclamped(RenderSettings.ambientSkyColor, cfog, lerp * Time.deltaTime);
        }

        // The textures are re-sent only when the band changes, while _lerp is updated every frame
        // for the shader blend. Start sets band 0's textures, so the initial lastselect of 0 needs
        // no upload.
        if (lastselect != (int)wholePart)
        {
            Texture2D a = TextureMat[select % TextureMat.Count];
            Texture2D b = TextureMat[(select + 1) % TextureMat.Count];
            Shader.SetGlobalTexture("_ambiance", a);
            Shader.SetGlobalTexture("_ambiance2", b);
            lastselect = (int)wholePart;            
        }
    }
    int lastselect;


}
