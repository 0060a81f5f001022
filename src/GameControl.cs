using UnityEngine;

/// <summary>
/// The game's state. Internal is the last instance to wake.
/// </summary>
public class GameControl : MonoBehaviour
{
    [SerializeField]
    private Bonus bonus;
    [SerializeField]
    private int expLevel;
    public static bool stop { get; set; }
    public static int score { get; set; }
    public static int life { get; set; }
    /// <summary>
    /// The screen's world corners: bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public static Vector2[] topCorners { get; private set; }
    public static Level lastLevel { get; set; }
    public static GameControl Internal { get; private set; }
    void Awake()
    {
        Internal = this;
        score = 0;
        life = 3;
        stop = false;
        Camera camera = Camera.main;
        topCorners = new Vector2[]
        {
            camera.ScreenToWorldPoint(Vector2.zero),
            camera.ScreenToWorldPoint(new Vector2(0, Screen.height)),
            camera.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)),
            camera.ScreenToWorldPoint(new Vector2(Screen.width, 0))
        };
    }
    /// <summary>
    /// Runs after every Awake, so Bonus and the pools are ready: a game begins with normal
    /// controls and nothing in play.
    /// </summary>
    void Start()
    {
        Bonus.ResetBonus();
    }
    /// <summary>
    /// Lowers the experience level by one while it is above 0, and says whether it did.
    /// </summary>
    public bool ExpDown()
    {
        if (expLevel > 0)
        {
            expLevel -= 1;
            return true;
        }
        return false;
    }
    void LateUpdate()
    {
        bonus.MyLateUpdate();
    }
}
