/*
 * Button handlers that either load a named scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeLevel : BaseClass
{

    public void ChangeLevelToGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void ChangeLevelToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void ChangeLevelToCredits()
    {
        SceneManager.LoadScene("CreditMenu");
    }

    public void ChangeLevelToExitGame()
    {
        Application.Quit();
    }
}
