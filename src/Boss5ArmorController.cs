/*
 * Plays the Boss5ArmorOpenAnim or Boss5ArmorCloseAnim clip on the object's Animation component.
 */
using UnityEngine;

public class Boss5ArmorController : MonoBehaviour
{
    private Animation armor;

    private void Start()
    {
        armor = GetComponent<Animation>();
    }

    public void ArmorOpen()
    {
        armor.Play("Boss5ArmorOpenAnim");
    }

    public void ArmorClose()
    {
        armor.Play("Boss5ArmorCloseAnim");
    }
}
