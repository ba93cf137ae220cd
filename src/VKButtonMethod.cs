/*
 * Button handler that opens a fixed external web page.
 */
using UnityEngine;

public class VKButtonMethod : MonoBehaviour {

    public void LinkToVK()
    {
        Application.OpenURL("https://vk.com/examplestudio");
    }
}
