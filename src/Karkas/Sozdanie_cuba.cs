using UnityEngine;

public class CreateBox : MonoBehaviour
{
    public Transform spawnPoint; // Точка спавна куба
    public Vector3 boxSize = new Vector3(0.2f, 0.2f, 0.2f); // Размер коробки

    public void SpawnRandomBox()
    {
        // Создаем новый куб
        var box = GameObject.CreatePrimitive(PrimitiveType.Cube);
        
        // Устанавливаем позицию и размер
        box.transform.position = spawnPoint.position;
        // The primitive cube is one unit on a side, so a scale of 0.2 gives a 0.2-unit box.
        box.transform.localScale = boxSize;

        // Добавляем физическую систему
        Rigidbody rigidbody = box.AddComponent<Rigidbody>();
        rigidbody.mass = 1f;

        // Устанавливаем случайный цвет
        Renderer renderer = box.GetComponent<Renderer>();
        renderer.material.color = new Color(
            Random.value,
            Random.value,
            Random.value);
    }
}
