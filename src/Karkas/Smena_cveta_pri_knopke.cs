/*
 * Each ChangeColor call gives cubeRenderer's material a random opaque colour, and does nothing
 * when no renderer is assigned.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    public Renderer cubeRenderer; // Ссылка на рендерер куба

    void Start()
    {
    }

    void Update()
    {
    }

    public void ChangeColor()
    {
        if (cubeRenderer != null)
        {
            cubeRenderer.material.color = new Color(Random.value, Random.value, Random.value);
        }
    }
}
