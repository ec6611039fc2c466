/*
 * Toggles a particle system at random. It plays for a random number of seconds, then stops for
 * another random span. A poll every 1.5 seconds then starts the next cycle.
 */
using UnityEngine;
using System.Collections;

public class REmitter : MonoBehaviour
{
    private ParticleSystem pS;

    public int minSec = 1;

    public int maxSec = 12;

    private bool isReady;

    private void Start()
    {
        pS = GetComponent<ParticleSystem>();

        StartCoroutine(Timer());        

        InvokeRepeating("Holder", 0f, 1.5f);
    }

    IEnumerator Timer()
    {
        isReady = false;

        pS.Play(true);

        // Integer Random.Range excludes the maximum, so the defaults give 1 to 11 seconds.
        yield return new WaitForSeconds(Random.Range(minSec, maxSec));

        pS.Stop(true);

        yield return new WaitForSeconds(Random.Range(minSec, maxSec));

        isReady = true;
    }

    private void Holder()
    {
        // isReady stays false throughout a cycle, so the poll never starts overlapping coroutines.
        if(isReady)
        StartCoroutine(Timer());
    }
}
