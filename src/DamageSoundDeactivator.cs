using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageSoundDeactivator : MonoBehaviour
{
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A coroutine is started every frame; the object is deactivated timer seconds after the
        // first frame.
        StartCoroutine(Expdestroy());
    }
    IEnumerator Expdestroy()
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }
}
