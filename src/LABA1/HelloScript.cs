using UnityEngine;

public class HelloScript : MonoBehaviour
{
    public GameObject messagePanel; // Ссылка на панель с текстом

    public void ShowMessage()
    {
        // The panel is only ever shown here, and nothing in this class hides it.
        messagePanel.SetActive(true); // Показываем панель
    } 
}
