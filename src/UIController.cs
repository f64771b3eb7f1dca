/*
 * Holds the scene's UI objects, assigned from outside, and shows the level-complete or
 * level-failed panel by activating it; nothing here hides them again.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public GameObject woodCount_UI;
    public GameObject stoneCount_UI;
    public GameObject foodCount_UI;
    public GameObject people_text_UI;
    public GameObject vehicleControls;
    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;

    public void LevelComplete()
    {
        levelCompletePanel.SetActive(true);
    }
    public void LevelFailed()
    {
        levelFailedPanel.SetActive(true);
    }
}
