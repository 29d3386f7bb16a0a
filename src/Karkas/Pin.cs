/*
 * Judges a pin fallen by its tilt or its vertical shift from its Start height, and latches that
 * once counted.
 */
using UnityEngine;

public class Pin : MonoBehaviour
{
    private float initialY;
    private bool counted = false;

    void Start()
    {
        initialY = transform.position.y;
    }

    public bool IsDown()
    {
        if (counted) return true;
        
        float angle = Vector3.Angle(transform.up, Vector3.up);
        float yDelta = Mathf.Abs(transform.position.y - initialY);
        // Down if tilted over 30 degrees or moved over 0.2 units up or down; a 45-degree lean
        // counts.
        return angle > 30f || yDelta > 0.2f;
    }

    public void MarkCounted()
    {
        counted = true;
    }
}
