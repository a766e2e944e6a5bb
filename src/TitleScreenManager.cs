/*
 * Menu button handlers: two methods swap which of the title and level-select panels is shown,
 * goScene passes a scene name to GameManager.instance.MoveTo, and ExitGame quits the application.
 */
using UnityEngine;

public class TitleScreenManager : MonoBehaviour
{
    public GameObject TitleScreen;
    public GameObject LevelSelect;

    public void goLevelSelect()
    {
        TitleScreen.SetActive(false);
        LevelSelect.SetActive(true);
    }

    public void goTitleScreen()
    {
        TitleScreen.SetActive(true);
        LevelSelect.SetActive(false);
    }

    public void goScene(string _Scene)
    {
        GameManager.instance.MoveTo(_Scene);
    }

    public void startGame()
    {

    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
