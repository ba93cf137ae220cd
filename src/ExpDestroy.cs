/*
 * Destroys its object timer seconds after Awake, measured in scaled game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpDestroy : MonoBehaviour
{
    public float timer;

    private void Awake()
    {
        StartCoroutine(Expdestroy());
    }

    IEnumerator Expdestroy()
    {
        yield return new WaitForSeconds(timer);
        Destroy(gameObject);
    }
}
