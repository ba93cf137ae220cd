using UnityEngine;

/// <summary>
/// Turns the boss hitbox and HP bar off during freeze and back on after it.
/// </summary>
public class BossInSafe : MonoBehaviour
{
    private PolygonCollider2D isVulnerable;
    public GameObject bossHPCanvas;
    // Start is called before the first frame update
    void Start()
    {
        isVulnerable = GetComponent<PolygonCollider2D>();
        isVulnerable.enabled = true;
    }

    /// <summary>
    /// With the collider off, taps cannot reach BossMainHP.
    /// </summary>
    public void inSafe()
    {
        isVulnerable.enabled = false;
        bossHPCanvas.SetActive(false);
    }

    public void outSafe()
    {
        isVulnerable.enabled = true;
        bossHPCanvas.SetActive(true);
    }
}
