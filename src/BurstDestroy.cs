using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurstDestroy : MonoBehaviour
{
    public GameObject RocketEffect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This starts a new coroutine every frame; the object is destroyed 1 second after the
        // first frame.
        StartCoroutine(Expdestroy());
    }
    IEnumerator Expdestroy()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    } 
}
