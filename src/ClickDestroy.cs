using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickDestroy : MonoBehaviour
{
    public GameObject RocketEffect;
    public float time;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Starting a coroutine every frame still ends at time/3 after the first frame.
        StartCoroutine(Expdestroy());
    }
    IEnumerator Expdestroy()
    {
        yield return new WaitForSeconds(time/3);
        Destroy(gameObject);
    }
}
