// Заглушка (stand-in) XR Interaction Toolkit, не настоящий пакет: события шлёт хост, а не контроллер.
using UnityEngine.Events;
using UnityEngine.XR.Interaction.Toolkit;

namespace UnityEngine.XR.Interaction.Toolkit
{
    /// <summary>
    /// Unlike the toolkit's args, these carry no interactor or interactable to read.
    /// </summary>
    public class HoverEnterEventArgs { }
    public class HoverExitEventArgs { }
    public class SelectEnterEventArgs { }
    public class SelectExitEventArgs { }
}

namespace UnityEngine.XR.Interaction.Toolkit.Interactables
{
    public class XRBaseInteractable : MonoBehaviour
    {
        public UnityEvent<HoverEnterEventArgs> hoverEntered = new();
        public UnityEvent<HoverExitEventArgs> hoverExited = new();
        public UnityEvent<SelectEnterEventArgs> selectEntered = new();
        public UnityEvent<SelectExitEventArgs> selectExited = new();
    }

    public class XRGrabInteractable : XRBaseInteractable { }
}
