using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject xrOrigin; // Объект XR Origin
    public Transform targetPoint; // Цель телепортации

    public void TeleportPlayer()
    {
        if (xrOrigin == null || targetPoint == null)
            return;

        // Вычисляем смещение камеры относительно корня XR Origin
        Vector3 offset = xrOrigin.GetComponentInChildren<Camera>().transform.position - xrOrigin.transform.position;
        // Only the horizontal offset is removed, so the origin takes the target's height and the
        // camera keeps its height above the origin.
        offset.y = 0; // Игнорируем высоту камеры

        // Телепортируем XR Origin так, чтобы камера оказалась над целевой точкой
        xrOrigin.transform.position = targetPoint.position - offset;
    }
}
