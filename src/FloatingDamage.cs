using UnityEngine;

public class FloatingDamage : MonoBehaviour
{
    TextMesh textMesh;

    void Start()
    {
        textMesh = GetComponent<TextMesh>();
        textMesh.text = "+1";
    }

    /// <summary>
    /// Called by an animation event, so its name must match the event's function name.
    /// </summary>
    public void OnAnimationOver() //метод, срабатывающий по ивенту в конце анимации FloatingTextAnimation
    {
        Destroy(gameObject); //удаляет самого себя
    }
}
