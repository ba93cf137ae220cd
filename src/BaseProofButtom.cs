/*
 * When BaseProof is called while this component is enabled, it turns off the collider and paints
 * the sprite black.
 */
using UnityEngine;

public class BaseProofButtom : MonoBehaviour
{
    private BoxCollider2D baseColliderButton;
    private SpriteRenderer baseColor;
    
    private void Start()
    {
        baseColliderButton = GetComponent<BoxCollider2D>();
        baseColor = GetComponent<SpriteRenderer>();
    }
    
    public void BaseProof()
    {
        if (enabled == true)
        {
            baseColliderButton.enabled = false;
            baseColor.color = new Color(0,0,0);
        }
    }
}
