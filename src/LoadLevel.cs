/*
 * Loads scenes by name for menu buttons: LoadMainMenu opens "Menu" and LoadGame opens "UISetup",
 * each replacing the scenes currently loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

    public const string MainMenu = "Menu";
    public const string Game = "UISetup";


    public void LoadMainMenu()
    {
        LoadScene(MainMenu);
    }

    public void LoadGame()
    {
        LoadScene(Game);
    }

    private void LoadScene(string level)
    {
        SceneManager.LoadScene(level);
    }
}
