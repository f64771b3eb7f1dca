/*
 * Checks timing, lighting, resource labels and level end by stepping a loaded scene with
 * Scene.Run. xUnit builds a GameTests per test, so the field initializer gives each test a fresh
 * scene, though PlayerPrefs and RenderSettings.ambientLight carry over, as Load does not reset
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    GameManager gm = Scene.Load();

    static string Label(GameObject label)
    {
        return label.GetComponent<Text>().text;
    }
    bool Completed()
    {
        return gm.uicontroller.levelCompletePanel.activeSelf;
    }

    [Fact]
    public void BlockAreaOpensAfterSixSeconds()
    {
        // 5.9 s is 118 frames and 0.2 s adds 4, so the block area must open between 5.9 and 6.1 s.
        Scene.Run(5.9f);
        Assert.False(Scene.timer.BlockArea.activeSelf);
        Scene.Run(0.2f);
        Assert.True(Scene.timer.BlockArea.activeSelf && !Scene.timer.BlockText.activeSelf);
    }

    [Theory]
    [InlineData(0, LightShadows.None)]
    [InlineData(1, LightShadows.Soft)]
    [InlineData(2, LightShadows.Hard)]
    public void GraphicsSettingSetsShadows(int setting, LightShadows shadows)
    {
        PlayerPrefs.SetInt("Graphics", setting);
        // Reloads so the scene starts only after the setting is stored; one 0.05 s frame is enough
        // because Start runs on the first frame.
        gm = Scene.Load();
        Scene.Run(0.05f);
        Assert.Equal(shadows, gm.directional_Light.GetComponent<Light>().shadows);
    }

    [Fact]
    public void ThunderFlashesWhilePaused()
    {
        // With timeScale 0, waits other than WaitForSecondsRealtime never count down, yet the
        // flashes below are still expected.
        Time.timeScale = 0f;
        Scene.Run(5f);
        Assert.NotEqual(Color.white, RenderSettings.ambientLight);
        foreach (Color flash in new[] { Color.white, Color.grey, Color.white, Color.grey })
        {
            // Each 0.1 s step is two frames, and the ambient light must alternate between white
            // and grey on each step.
            Scene.Run(0.1f);
            Assert.Equal(flash, RenderSettings.ambientLight);
        }
        Scene.Run(5f);
        Assert.Equal(Color.white, RenderSettings.ambientLight);
    }

    [Fact]
    public void LightningStrikeCompletesTheLevel()
    {
        gm.LightningStrike();
        Assert.Null(gm.car_Cam.GetComponent<EVP.VehicleCameraController>().target);
        Assert.True(gm.LightningSound.activeSelf && gm.LightningExplosion.activeSelf && gm.LightningImage.activeSelf && gm.LightningDL.gameObject.activeSelf && !gm.directional_Light.activeSelf);
        // 2.1 s (42 frames) must restore the normal light without completing; one more second must
        // complete the level.
        Scene.Run(2.1f);
        Assert.True(gm.directional_Light.activeSelf && !gm.LightningExplosion.activeSelf && !gm.LightningDL.gameObject.activeSelf && !Completed());
        Scene.Run(1f);
        Assert.True(Completed());
    }

    [Fact]
    public void ResourcesShowOnTheirLabels()
    {
        UIController ui = gm.uicontroller;
        gm.AddWood(2);
        gm.AddStone(4);
        Assert.Equal("2 4", Label(ui.woodCount_UI) + " " + Label(ui.stoneCount_UI));
        gm.RemoveWood(5);
        gm.RemoveStone(1);
        gm.AddFood(5);
        gm.AddResource(2);
        // From a fresh load: wood 2 − 5 = −3, stone 4 − 1 = 3, food 5, and resourcesCount 2.
        Assert.Equal("-3 3 5 2", Label(ui.woodCount_UI) + " " + Label(ui.stoneCount_UI) + " " + Label(ui.foodCount_UI) + " " + gm.resourcesCount);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LastKillCompletesTheLevel(bool allKilledComplete)
    {
        gm.allKilledComplete = allKilledComplete;
        gm.EnemyKilled();
        gm.EnemyKilled();
        gm.EnemyKilled();
        // Load sets levelEnemies to 3, so three kills fill the counter.
        Assert.Equal("3 / 3", Label(gm.uicontroller.people_text_UI));
        Scene.Run(1.9f);
        Assert.False(Completed());
        Scene.Run(0.2f);
        Assert.Equal(allKilledComplete, Completed());
        Assert.Equal(allKilledComplete, gm.player.GetComponent<Invector.vThirdPersonMotor>().timeScale == 0f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LevelCompleteDirectWaitsForItsDelay(bool playerThere)
    {
        // An inactive player is not found by FindGameObjectWithTag here, so the test covers both a
        // findable and a missing player.
        gm.player.SetActive(playerThere);
        gm.LevelComplete_Direct(1);
        Scene.Run(0.9f);
        Assert.False(Completed());
        Scene.Run(0.2f);
        Assert.True(Completed());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LevelFailedFreezesThePlayerOrPausesTheGame(bool playerThere)
    {
        gm.player.SetActive(playerThere);
        // LevelFailed is an IEnumerator started directly; with a delay of 0, the test expects a
        // single frame to show the failed panel.
        gm.StartCoroutine(gm.LevelFailed(0));
        Scene.Run(0.05f);
        Assert.True(gm.uicontroller.levelFailedPanel.activeSelf);
        Assert.Equal(playerThere, gm.player.GetComponent<Invector.vThirdPersonMotor>().timeScale == 0f);
        Assert.Equal(playerThere ? 1f : 0f, Time.timeScale);
        Assert.Equal(playerThere, gm.uicontroller.vehicleControls.activeSelf);
    }
}
