// Plays the Unity editor's and engine's part: builds the level, fills the inspector fields, runs frames.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Kept static so Main and the tests can reach the timer after Load returns, since Load only
    /// returns the GameManager.
    /// </summary>
    public static AreaBlockCloseTimer timer;

    public static GameManager Load()
    {
        // Frame walks every object in GameObject.all, so clearing it first stops objects from an
        // earlier Load from still running.
        GameObject.all.Clear();
        // Time.timeScale is static and outlives a load; left at 0, it would stop every scaled wait
        // in the next scene.
        Time.timeScale = 1f;
        UIController ui = new GameObject().AddComponent<UIController>();
        ui.woodCount_UI = Label();
        ui.stoneCount_UI = Label();
        ui.foodCount_UI = Label();
        ui.people_text_UI = Label();
        ui.vehicleControls = new GameObject();
        ui.levelCompletePanel = Hidden();
        ui.levelFailedPanel = Hidden();
        GameManager gm = new GameObject().AddComponent<GameManager>();
        gm.player = new GameObject();
        gm.player.tag = "Player";
        gm.player.AddComponent<Invector.vThirdPersonMotor>();
        gm.uicontroller = ui;
        gm.Lightning = true;
        gm.levelEnemies = 3;
        gm.allKilledComplete = true;
        gm.directional_Light = new GameObject();
        gm.directional_Light.AddComponent<Light>().shadows = LightShadows.Hard;
        gm.LightningDL = Hidden().AddComponent<Light>();
        gm.LightningExplosion = Hidden();
        gm.LightningSound = Hidden();
        gm.LightningImage = Hidden();
        gm.LightningImage.AddComponent<EasyTween>();
        gm.car_Cam = new GameObject();
        // The camera target gets an explicitly added Transform, because a GameObject here has no
        // components until they are added.
        gm.car_Cam.AddComponent<EVP.VehicleCameraController>().target = new GameObject().AddComponent<Transform>();
        timer = new GameObject().AddComponent<AreaBlockCloseTimer>();
        timer.BlockText = new GameObject();
        timer.BlockArea = Hidden();
        return gm;
    }
    static GameObject Label()
    {
        return new GameObject().AddComponent<Text>().gameObject;
    }
    static GameObject Hidden()
    {
        GameObject hidden = new GameObject();
        hidden.SetActive(false);
        return hidden;
    }
    public static void Run(float seconds)
    {
        // The frame count is the rounded ratio to a fixed 0.05 s step, e.g. 5.9 s gives 118 frames
        // and 0.07 s gives 1.
        for (int i = 0; i < Math.Round(seconds / 0.05f); i++)
        {
            MonoBehaviour.Frame(0.05f);
        }
    }
    public static void Main(string[] args)
    {
        // An optional first argument stores the Graphics setting before Load, and an optional
        // second sets the seconds to run, 7 by default.
        if (args.Length > 0)
        {
            PlayerPrefs.SetInt("Graphics", int.Parse(args[0]));
        }
        GameManager gm = Load();
        Run(args.Length > 1 ? float.Parse(args[1]) : 7f);
        Console.WriteLine("shadows: " + gm.directional_Light.GetComponent<Light>().shadows + ", ambient light: " + RenderSettings.ambientLight + ", block area shown: " + timer.BlockArea.activeSelf);
    }
}
