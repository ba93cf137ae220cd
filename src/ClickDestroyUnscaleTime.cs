using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Like ClickDestroy, but realtime, so it still expires while timeScale is 0.
/// </summary>
public class ClickDestroyUnscaleTime : MonoBehaviour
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
        StartCoroutine(Expdestroy());
    }
    IEnumerator Expdestroy()
    {
        yield return new WaitForSecondsRealtime(time / 3);
        Destroy(gameObject);
    }
}
