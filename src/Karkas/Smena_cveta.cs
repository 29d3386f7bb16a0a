using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR.Interaction.Toolkit.Interactables;

[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(XRGrabInteractable))]
public class ColorChangeOnXRGrab : MonoBehaviour
{
    [Header("Цвет при захвате")]
    [Tooltip("Цвет, в который объект будет окрашен при захвате.")]
    public Color grabbedColor = Color.green;

    private Color _originalColor;
    private Renderer _objectRenderer;
    private XRGrabInteractable _interactable;

    private void Awake()
    {
        // Сохраняем исходный цвет объекта и получаем компоненты
        _objectRenderer = GetComponent<Renderer>();
        // Accessing material gives this renderer its own material instance, so the colour change
        // does not touch the shared asset.
        _originalColor = _objectRenderer.material.color;
        _interactable = GetComponent<XRGrabInteractable>();

        // Подписываемся на события захвата (Grab) и отпускания (Release)
        _interactable.selectEntered.AddListener(OnGrabbed);
        _interactable.selectExited.AddListener(OnReleased);
    }

    private void OnGrabbed(SelectEnterEventArgs args)
    {
        // Когда объект взяли в руку — меняем цвет на grabbedColor
        _objectRenderer.material.color = grabbedColor;
    }

    private void OnReleased(SelectExitEventArgs args)
    {
        // Когда объект отпустили — возвращаем исходный цвет
        _objectRenderer.material.color = _originalColor;
    }

    private void OnDestroy()
    {
        // Отписываемся от событий, когда объект уничтожается,
        // чтобы не возникло ошибок в редакторе.
        if (_interactable != null)
        {
            _interactable.selectEntered.RemoveListener(OnGrabbed);
            _interactable.selectExited.RemoveListener(OnReleased);
        }
    }
}
