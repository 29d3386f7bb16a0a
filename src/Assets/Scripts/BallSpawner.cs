/*
 * Keeps at most one ball alive: each SpawnBall call destroys the previous ball, then instantiates
 * ballPrefab at spawnPoint.
 */
using UnityEngine;

public class BallSpawner : MonoBehaviour
{
    public GameObject ballPrefab;
    public Transform spawnPoint;

    private GameObject currentBall;

    public void SpawnBall()
    {
        if (currentBall != null)
        {
            Destroy(currentBall);
        }

        currentBall = Instantiate(ballPrefab, spawnPoint.position, spawnPoint.rotation);
    }
}
