using UnityEngine;

/// <summary>
/// Each left click or tap spawns a click object at the world point; the boss scripts react to
/// objects tagged Click.
/// </summary>
public class Click : MonoBehaviour
{
    public GameObject clickAnim;
    private Vector2 clickPos;
    public GameObject clickOn;
    StatCollector accuracyStat;
    // Start is called before the first frame update
    public void Start()
    {
        clickOn.SetActive(true);
        accuracyStat = FindObjectOfType<StatCollector>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ActivateClick();
        }
    }
    void ActivateClick()
    {
        clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Instantiate(clickAnim, clickPos, Quaternion.identity);
        // Every click is counted, hit or miss, for accuracy stats.
        accuracyStat.AddClickCount(1);
    }
}
