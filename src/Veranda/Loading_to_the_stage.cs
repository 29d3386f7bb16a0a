using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoader : MonoBehaviour
{
    public void StartGame()
    {
        // The scene named Labs must be included in the build's scene list, or LoadScene fails.
        SceneManager.LoadScene("Labs"); // Загружаем нашу игровую сцену
    }
}
