/*
 * Button handlers that open two external store pages in the device's browser through
 * Application.OpenURL.
 */
using UnityEngine;

public class CheckOutButtonMethod : MonoBehaviour
{
    public void LinkToCypher()
    {
        Application.OpenURL("https://apps.rustore.ru/app/com.Talrilin.Cypher");
    }
    public void LinkToReverse()
    {
        Application.OpenURL("https://store.nashstore.ru/store/628613470a39b277f966f782");
    }
}
