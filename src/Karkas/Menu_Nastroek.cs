using UnityEngine;

/// <summary>
/// Swaps between two panels so that only one of them is active after each call.
/// </summary>
public class MenuController : MonoBehaviour
{
    public GameObject mainMenu; // Главное меню
    public GameObject settingsMenu; // Меню настроек

    public void OpenSettingsMenu()
    {
        // Both changes land in the same frame, so the order of the two SetActive calls is not
        // visible.
        mainMenu.SetActive(false); // Отключаем главное меню
        settingsMenu.SetActive(true); // Включаем меню настроек
    }

    public void BackToMainMenu()
    {
        settingsMenu.SetActive(false); // Отключаем меню настроек
        mainMenu.SetActive(true); // Включаем главное меню
    }
}
