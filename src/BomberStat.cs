using UnityEngine;

public class BomberStat : MonoBehaviour
{
    private Score sfk;

    public float hp = 5f;
    
    private void Start()
    {
        sfk = FindObjectOfType<Score>();
    }
    
    private void OnMouseDown()
    {
        TakeDamage();
    }

    /// <summary>
    /// Each tap removes 1 HP; below 1 the score gets one kill and the bomber is destroyed.
    /// </summary>
    private void TakeDamage()
    {
        if (hp > 0)
        {
            hp -= 1;
        }

        if (hp < 1)
        {
            sfk.Kill(1);
            Destroy(gameObject);
        }
    }
}
