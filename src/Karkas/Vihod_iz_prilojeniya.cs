/*
 * Logs a message, then quits; Application.Quit is ignored inside the Editor.
 */
using UnityEngine;

public class SceneExitManager : MonoBehaviour
{
    public void QuitApplication()
    {
        Debug.Log("Выход из приложения...");
        Application.Quit();
    }
}
