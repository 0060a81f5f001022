using UnityEngine;

/// <summary>
/// The balls: the first is in play, the others wait, inactive, for multi-ball. Each ball has one
/// circle under it. use is the last instance to wake.
/// </summary>
public class BallManager : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] balls;
    [SerializeField]
    private SpriteRenderer[] circles;
    [SerializeField]
    private Color normal, ghost;
    public static BallManager use { get; private set; }
    public static int damage { get; set; }
    public int ballCount
    {
        get
        {
            int count = 0;
            foreach (SpriteRenderer ball in balls)
            {
                if (ball.gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }
    void Awake()
    {
        use = this;
        damage = 1;
    }
    public void Multi()
    {
        foreach (SpriteRenderer ball in balls)
        {
            if (!ball.gameObject.activeSelf)
            {
                ball.transform.position = balls[0].transform.position;
                ball.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Shows the circle of each ball in play in that colour.
    /// </summary>
    public void Circle(Color color)
    {
        for (int i = 0; i < balls.Length; i++)
        {
            circles[i].color = color;
            circles[i].gameObject.SetActive(balls[i].gameObject.activeSelf);
        }
    }
    public void ResetCircle()
    {
        foreach (SpriteRenderer circle in circles)
        {
            circle.gameObject.SetActive(false);
        }
    }
    public void Ghost()
    {
        Paint(ghost);
    }
    public void ResetGhost()
    {
        Paint(normal);
    }
    public void ResetColorful()
    {
        Paint(normal);
    }
    public void Blink()
    {
        SetBlink(true);
    }
    public void ResetBlink()
    {
        SetBlink(false);
    }
    private void Paint(Color color)
    {
        foreach (SpriteRenderer ball in balls)
        {
            ball.color = color;
        }
    }
    private void SetBlink(bool on)
    {
        foreach (SpriteRenderer ball in balls)
        {
            ball.GetComponent<Animator>().SetBool("Blink", on);
        }
    }
}
