/*
 * Every half second, checks all Pin components under pinsRoot, counts the fallen ones and logs the
 * total whenever it changes.
 */
using System.Collections;
using UnityEngine;

public class PinManager : MonoBehaviour
{
    public GameObject pinsRoot;
    private int lastFallenCount = 0;

    void Start()
    {
        StartCoroutine(CheckPinsRoutine());
    }

    private IEnumerator CheckPinsRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            
            int fallen = CountFallenPins();
            // The count starts at 0, so nothing is logged until the first pin falls.
            if (fallen != lastFallenCount)
            {
                Debug.Log($"Упало кеглей: {fallen}");
                lastFallenCount = fallen;
            }
        }
    }

    private int CountFallenPins()
    {
        // An unassigned or destroyed pinsRoot reports zero fallen pins.
        if (!pinsRoot) return 0;
        
        int count = 0;
        foreach (var pin in pinsRoot.GetComponentsInChildren<Pin>())
        {
            if (pin.IsDown())
            {
                count++;
                // Latching keeps a pin counted even if it later stands upright again.
                pin.MarkCounted();
            }
        }
        return count;
    }
}
