using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR.Interaction.Toolkit.Interactables;

/// <summary>
/// While an XR interactor hovers, this object gets a heavier mass and stronger damping, then
/// reverts when the hover ends.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Phys : MonoBehaviour
{
    public float newMass = 5f;   // Новая масса объекта при наведении
    public float newDrag = 2f;   // Новое linearDamping при наведении

    private float originalMass;
    private float originalDrag;
    private Rigidbody rb;

    void Awake()
    {
        // Сохраняем оригинальные значения
        rb = GetComponent<Rigidbody>();
        // These are captured once in Awake, so hover exit restores the Awake values and overwrites
        // any changes other code made to mass or damping in between.
        originalMass = rb.mass;
        originalDrag = rb.linearDamping;
    }

    void OnEnable()
    {
        // Получаем компонент XR Interaction
        var interactable = GetComponent<XRBaseInteractable>();
        // Without an XRBaseInteractable on the object, hover never changes the physics.
        if (interactable != null)
        {
            // Подключаем события наведения
            interactable.hoverEntered.AddListener(OnHoverEnter);
            interactable.hoverExited.AddListener(OnHoverExit);
        }
    }

    void OnDisable()
    {
        // Отписываемся от событий при отключении объекта или скрипта
        var interactable = GetComponent<XRBaseInteractable>();
        if (interactable != null)
        {
            // Removing the listeners here pairs with adding them in OnEnable, so each enable cycle
            // leaves exactly one subscription.
            interactable.hoverEntered.RemoveListener(OnHoverEnter);
            interactable.hoverExited.RemoveListener(OnHoverExit);
        }
    }

    private void OnHoverEnter(HoverEnterEventArgs args)
    {
        // Когда XR контроллер наводится на объект
        rb.mass = newMass;
        rb.linearDamping = newDrag;
    }

    private void OnHoverExit(HoverExitEventArgs args)
    {
        // Когда XR контроллер отводится от объекта
        rb.mass = originalMass;
        rb.linearDamping = originalDrag;
    }
}
