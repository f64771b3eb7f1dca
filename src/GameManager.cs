/*
 * Tracks one level's state in a Unity scene: resource tallies, enemy kills against a target, and
 * references to lighting and UI objects. Start sets the directional light's shadows from a saved
 * preference and, if Lightning is set, starts an endless ambient flicker. The resource and kill
 * methods change a counter and write the new value into a UIController text field. EnemyKilled
 * then checks the objective, which can start the delayed LevelComplete coroutine. LightningStrike
 * runs a timed light swap and then opens the UI's level-complete screen directly.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class GameManager : MonoBehaviour
{
    public GameObject minimapCam;
    public GameObject player;
    public GameObject player_Cam;
    public GameObject car_Cam;
    public GameObject[] carControllers;
    public UIController uicontroller;
    public bool Lightning;
    public int enemiesDefeated;
    public int levelEnemies;
    public float cashRequired;
    public float cashEarned;
    public int woodCount;
    public int woodRequired;
    public int foodCount;
    public int foodRequired;
    public int stoneCount;
    public int stoneRequired;
    public int resourcesCount;
    public int resourcesRequired;
    public bool allKilledComplete;
    public GameObject directional_Light;
    public int graphicsQuality;
    public Light LightningDL;
    public GameObject LightningExplosion;
    public GameObject LightningImage;
    public GameObject LightningSound;

    void Start()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
        if (Lightning)
        {
            StartCoroutine("Thunder");
        }
        // The "Graphics" preference defaults to 1 (soft shadows) when it is unset; any value other
        // than 0 or 1 leaves the shadows as set in the scene.
        graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);
        if (graphicsQuality == 0)
        {
            directional_Light.GetComponent<Light>().shadows = LightShadows.None;
        }
        else if (graphicsQuality == 1)
        {
            directional_Light.GetComponent<Light>().shadows = LightShadows.Soft;
        }
    }
    /// <summary>
    /// Each cycle waits 5 real seconds, then alternates white and grey at 0.1 s steps, so one cycle
    /// takes about 5.3 s before it restarts itself. Realtime waits ignore Time.timeScale, so the
    /// flicker keeps going after LevelFailed sets it to 0.
    /// </summary>
    IEnumerator Thunder()
    {
        yield return new WaitForSecondsRealtime(5f);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.grey;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.grey;

        StartCoroutine("Thunder");
    }
    public void LightningStrike()
    {
        car_Cam.GetComponent<VehicleCameraController>().target = null;
        StartCoroutine("LightningStrikeEffect");
    }
    IEnumerator LightningStrikeEffect()
    {
        LightningSound.SetActive(true);
        directional_Light.SetActive(false);
        LightningDL.gameObject.SetActive(true);
        LightningExplosion.SetActive(true);
        LightningImage.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // These waits use scaled time, so they do not finish while Time.timeScale is 0.
        yield return new WaitForSeconds(2f);

        LightningDL.gameObject.SetActive(false);
        directional_Light.SetActive(true);
        LightningExplosion.SetActive(false);
        yield return new WaitForSeconds(1f);
        // Goes straight to the UI rather than through the LevelComplete coroutine, so the player
        // motor is not frozen on this path.
        uicontroller.LevelComplete();
    }
    public void AddWood(int count)
    {
        woodCount = woodCount + count;
        // Concatenating with "" turns the int into the label's string.
        uicontroller.woodCount_UI.GetComponent<Text>().text = "" + woodCount;
    }
    public void RemoveWood(int count)
    {
        // There is no lower bound, so removing more than is held leaves a negative count.
        woodCount = woodCount - count;
        uicontroller.woodCount_UI.GetComponent<Text>().text = "" + woodCount;
    }
    public void AddStone(int count)
    {
        stoneCount = stoneCount + count;
        uicontroller.stoneCount_UI.GetComponent<Text>().text = "" + stoneCount;
    }
    public void RemoveStone(int count)
    {
        stoneCount = stoneCount - count;
        uicontroller.stoneCount_UI.GetComponent<Text>().text = "" + stoneCount;
    }
    public void AddFood(int count)
    {
        foodCount = foodCount + count;
        uicontroller.foodCount_UI.GetComponent<Text>().text = "" + foodCount;
    }
    public void AddResource(int count)
    {
        // Unlike the other counters, this one updates no UI text.
        resourcesCount = resourcesCount + count;
    }
    public void EnemyKilled()
    {
        enemiesDefeated = enemiesDefeated + 1;
        uicontroller.people_text_UI.GetComponent<Text>().text = "" + enemiesDefeated + " / " + levelEnemies;
        CheckObjectives();
    }
    public void CheckObjectives()
    {
        // Needs both the flag and an exact match. For example, with levelEnemies at 5, the fifth
        // kill gives 5 == 5 and starts completion. A sixth kill gives 6 != 5, so it does not start
        // it again.
        if (allKilledComplete && enemiesDefeated == levelEnemies)
        {
            // Starting by name passes 2 as the delay argument, in seconds.
            StartCoroutine("LevelComplete", 2);
        }
    }
    public IEnumerator LevelComplete(int delay)
    {
        yield return new WaitForSeconds(delay);
        // Freezes only the player's motor, if one is tagged Player, and leaves Time.timeScale as it is.
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.vThirdPersonMotor>().timeScale = 0f;
        }
        Debug.Log("LevelCompleted");
        uicontroller.LevelComplete();
    }
    public IEnumerator LevelFailed(int delay)
    {
        yield return new WaitForSeconds(delay);
        // If a Player-tagged object exists, only its motor is stopped. Otherwise the whole game is
        // paused through Time.timeScale and the vehicle controls are hidden.
        if(GameObject.FindGameObjectWithTag("Player") != null)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.vThirdPersonMotor>().timeScale = 0f;
        }
        else
        {
            Time.timeScale = 0f;
            uicontroller.vehicleControls.SetActive(false);
        }
        Debug.Log("Level_Failed");
        uicontroller.LevelFailed();
    }
    /// <summary>
    /// Lets callers choose the delay and skip the kill check.
    /// </summary>
    public void LevelComplete_Direct(int delay)
    {
        StartCoroutine("LevelComplete", delay);
    }
}
