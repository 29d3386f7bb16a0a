/*
 * Keeps one pin set: SpawnPins destroys any earlier instance, then instantiates pinsPrefab at
 * spawnPoint's position and rotation.
 */
using UnityEngine;

public class PinSpawner : MonoBehaviour
{
    public GameObject pinsPrefab;
    public Transform spawnPoint;

    private GameObject currentPins;

    public void SpawnPins()
    {
        if (currentPins != null)
        {
            Destroy(currentPins);
        }

        currentPins = Instantiate(pinsPrefab, spawnPoint.position, spawnPoint.rotation);
    }
}
