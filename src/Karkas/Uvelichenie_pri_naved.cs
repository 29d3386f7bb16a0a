using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR.Interaction.Toolkit.Interactables;

[RequireComponent(typeof(XRGrabInteractable))]
public class ScaleOnHover : MonoBehaviour
{
    [Header("Коэффициент увеличения при наведении")]
    [Tooltip("Во сколько раз увеличить объект, когда на него наведён XR-контроллер.")]
    [Min(1f)]
    public float hoverScaleFactor = 1.2f;

    private Vector3 _originalScale;
    private XRGrabInteractable _interactable;

    private void Awake()
    {
        // Сохраняем исходный размер
        _originalScale = transform.localScale;

        // Получаем компонент XRGrabInteractable
        _interactable = GetComponent<XRGrabInteractable>();

        // Подписываемся на события Hover (наведение XR-контроллера).
        // OnHoverEntered сработает при заходе луча/контроллера на объект
        // OnHoverExited сработает при выходе
        _interactable.hoverEntered.AddListener(OnHoverEntered);
        // Subscribed in Awake and removed only in OnDestroy, so hover keeps scaling the object
        // while this component is disabled.
        _interactable.hoverExited.AddListener(OnHoverExited);
    }

    private void OnHoverEntered(HoverEnterEventArgs args)
    {
        // Увеличиваем размер
        transform.localScale = _originalScale * hoverScaleFactor;
    }

    private void OnHoverExited(HoverExitEventArgs args)
    {
        // Возвращаем исходный размер
        transform.localScale = _originalScale;
    }

    private void OnDestroy()
    {
        // Отписываемся от событий, чтобы не было ошибок в редакторе при удалении объекта
        if (_interactable != null)
        {
            _interactable.hoverEntered.RemoveListener(OnHoverEntered);
            _interactable.hoverExited.RemoveListener(OnHoverExited);
        }
    }
}
