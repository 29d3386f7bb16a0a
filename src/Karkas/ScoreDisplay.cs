using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour
{
    public Text scoreText;

    // Update is called once per frame
    void Update()
    {
        // The text is rebuilt every frame from the static score, so resets and increments show up
        // on the next frame.
        scoreText.text = "Выбито: " + BowlingScriptBehavior.score.ToString()+ " из 15";
    }
}
