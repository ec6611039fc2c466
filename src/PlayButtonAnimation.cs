using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayButtonAnimation : MonoBehaviour {

    public GameObject Rope;
    public float MoveSpeed;

    private Coroutine coroutine;

    private void OnEnable()
    {
        coroutine = StartCoroutine(CoroutinePlay(MoveSpeed));
    }

    /// <summary>
    /// Started on each enable. It moves the rope at most once per call after a 0.1 second delay.
    /// </summary>
    IEnumerator CoroutinePlay(float speed)
    {
        yield return new WaitForSeconds(0.1f);
        // Between y -140 and 0 the rope moves down; otherwise it moves up.
        if (Rope.transform.position.y > -140f)
        {
            if (Rope.transform.position.y < 0)
            {
                Rope.transform.Translate(-Vector3.up * speed * Time.deltaTime);
                yield break;
            }
        }
        Rope.transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    private void OnDisable()
    {
        StopCoroutine(coroutine);
    }



}
