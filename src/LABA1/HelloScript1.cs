using UnityEngine;

public class HelloScript1 : MonoBehaviour
{
    public GameObject messagePanel; // Ссылка на панель с текстом

    public void ShowMessage()
    {
        messagePanel.SetActive(true); // Показываем панель
    }
    
    public void ShowMessageTemporary(float duration = 3f)
    {
        messagePanel.SetActive(true); // Показываем панель
        // Invoke looks the method up by name, so renaming HideMessage breaks this silently.
        // Repeated calls queue separate hides, and the earliest one hides the panel.
        Invoke("HideMessage", duration); // Скрываем через указанное время
    }
    
    private void HideMessage()
    {
        messagePanel.SetActive(false); // Скрываем панель
    }
}
