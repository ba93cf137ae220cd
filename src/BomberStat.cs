/*
 * Each click removes one hit point. Below 1 HP the bomber reports a kill to Score and destroys
 * itself, so the default 5 HP takes five clicks.
 */
using UnityEngine;

public class BomberStat : MonoBehaviour
{
    private Score score;

    public float hp = 5f;
    
    private void Start()
    {
        score = FindObjectOfType<Score>();
    }
    
    private void OnMouseDown()
    {
        TakeDamage();
    }

    private void TakeDamage()
    {
        if (hp > 0)
        {
            hp -= 1;
        }

        if (hp < 1)
        {
            score.Kill(1);
            Destroy(gameObject);
        }
    }
}
