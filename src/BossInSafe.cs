/*
 * Makes the boss untouchable and hides its health bar while it is in safe mode, and restores both
 * when it leaves. BossSmoothMovement calls one or the other every frame based on the Freeze state.
 */
using UnityEngine;

public class BossInSafe : MonoBehaviour
{
    private PolygonCollider2D bossCollider;
    public GameObject bossHPCanvas;
    // Start is called before the first frame update
    void Start()
    {
        bossCollider = GetComponent<PolygonCollider2D>();
        bossCollider.enabled = true;
    }

    public void inSafe()
    {
        bossCollider.enabled = false;
        bossHPCanvas.SetActive(false);
    }

    public void outSafe()
    {
        bossCollider.enabled = true;
        bossHPCanvas.SetActive(true);
    }
}
