using UnityEngine;

public class BowlingScriptBehavior : MonoBehaviour
{
    // Система счёта
    public static int score = 0;

    // Отслеживание прохождения кеглей через зону (OnTriggerEnter)
    void OnTriggerEnter(Collider other)
    {
        // Scores when the object carrying this script enters a trigger tagged HitPath.
        if (other.CompareTag("HitPath")) // Если кегля попадает в область с тегом HitPath
        {
            Debug.Log("Кегля попала в зону!");
            AddScore(1); // Одно очко
            // This destroys the object the script sits on, so each object can score at most once.
            Destroy(gameObject); // После выбивания кеглю можно будет убрать с поля
        }
    }

    // Добавляем баллы
    void AddScore(int amount)
    {
        score += amount;
    }
}

public class ScoreReset : MonoBehaviour
{
    // Сбрасываем счёт
    public void ResetScore()
    {
        // This resets the shared static score, which also clears anything counted before a scene
        // reload.
        BowlingScriptBehavior.score = 0;
        Debug.Log("Счёт сброшен!");
    }
}
