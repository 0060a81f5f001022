/*
 * Builds in code the object tree the game scripts expect, fills their private serialized fields by
 * reflection through Set, and records each behaviour made with Add. Call uses that record to
 * invoke lifecycle methods by name. The constructor ends with every Awake, then every Start, in
 * the order the behaviours were added. Frame then runs one Update pass and one LateUpdate pass.
 * Get exposes private fields to the example and the tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part, which the engine does in the game: builds the scene in code as a scene load
/// would, sets the scripts' serialized fields, wakes and starts them, and runs their frames.
/// </summary>
public class Scene
{
    /// <summary>
    /// Only behaviours created through Add are listed, in creation order; components added
    /// directly, such as Camera, Text and the Animators, are never called.
    /// </summary>
    private readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    public Bonus bonus;
    public Text info;
    public Platform platform;
    public Animator gun, shield;
    public BonusComponent[] pickups = new BonusComponent[5];
    public LiserLine liserLine;
    public Wave wave;
    public List<PoolComponent> bullets = new List<PoolComponent>();
    public SpriteRenderer[] balls = new SpriteRenderer[3], circles = new SpriteRenderer[3];
    public Collider2D[] blocks = new Collider2D[3];
    public AudioSource sound;

    public Scene()
    {
        // 1080×1920 pixels with orthographicSize 9.6 give 2 × 9.6 / 1920 = 0.01 world units per
        // pixel, so the screen spans x -5.4..5.4 and y -9.6..9.6. GameControl.Awake reads these
        // corners into topCorners.
        Screen.width = 1080;
        Screen.height = 1920;
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        camera.orthographicSize = 9.6f;
        camera.transform.position = new Vector3(0, 0, -10);
        info = Make("Info").AddComponent<Text>();
        platform = Add<Platform>(Make("Platform"));
        platform.transform.position = new Vector3(0, -8, 0);
        platform.gameObject.AddComponent<Animator>();
        gun = Make("Gun", platform.gameObject, false).AddComponent<Animator>();
        Set(platform, "gun", gun);
        for (int i = 0; i < pickups.Length; i++)
        {
            // All five pickups start inactive. The sprite is a child, so rot can turn it apart
            // from tr, the pickup itself.
            pickups[i] = Add<BonusComponent>(Make("Bonus", null, false));
            Set(pickups[i], "sprite", Make("Sprite", pickups[i].gameObject).AddComponent<SpriteRenderer>());
        }
        shield = Make("Shield", null, false).AddComponent<Animator>();
        // The parent starts inactive, so the line reports isActiveAndEnabled false until the
        // parent is switched on, although its own activeSelf is true.
        liserLine = Add<LiserLine>(Make("LiserLine", Make("LiserLineParent", null, false)));
        liserLine._parent = liserLine.transform.parent.gameObject;
        liserLine._audio = liserLine.gameObject.AddComponent<AudioSource>();
        liserLine._SpriteRenderer = liserLine.gameObject.AddComponent<SpriteRenderer>();
        wave = Add<Wave>(Make("Wave", null, false));
        Pool pool = Add<Pool>(Make("Pool"));
        // Bullets per pool: bullet01 6, bullet02 3, bullet03 20, bullet04 3, bullet05 10, bullet06
        // 10. Names come from "bullet0" + (i + 1).
        int[] counts = { 6, 3, 20, 3, 10, 10 };
        for (int i = 0; i < counts.Length; i++)
        {
            for (int n = 0; n < counts[i]; n++)
            {
                GameObject bullet = Make("bullet0" + (i + 1), pool.gameObject, false);
                bullet.AddComponent<Rigidbody2D>();
                bullet.AddComponent<SpriteRenderer>();
                bullets.Add(Add<PoolComponent>(bullet));
                Set(bullets.Last(), "colors", new[] { Color.red, Color.green, Color.magenta });
            }
        }
        // The pool's array keeps this order, so Pool.GetObject hands out the bullets of a pool in
        // the order they were made.
        Set(pool, "objects", bullets.ToArray());
        BallManager ballManager = Add<BallManager>(Make("BallManager"));
        for (int i = 0; i < balls.Length; i++)
        {
            // Only the first ball starts in play, and all three share one position.
            balls[i] = Make("Ball", null, i == 0).AddComponent<SpriteRenderer>();
            balls[i].transform.position = new Vector3(0, -7.5f, 0);
            balls[i].gameObject.AddComponent<Animator>();
            circles[i] = Make("Circle", balls[i].gameObject, false).AddComponent<SpriteRenderer>();
        }
        Set(ballManager, "balls", balls);
        Set(ballManager, "circles", circles);
        Set(ballManager, "normal", Color.white);
        Set(ballManager, "ghost", new Color(1, 1, 1, 0.4f));
        Level level = Add<Level>(Make("Level"));
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i] = Make("Block", level.gameObject).AddComponent<BoxCollider2D>();
        }
        Set(level, "blocks", blocks);
        SoundManager soundManager = Add<SoundManager>(Make("SoundManager"));
        sound = soundManager.gameObject.AddComponent<AudioSource>();
        Set(soundManager, "source", sound);
        string clips = "coin,bonus_laser,laser,bullet,shield_on,balls,ghost,Sticky,balls of steel,damage,inversion,blink,swing,No Damage,colorful,ReColor,level down,life-up,life-down,LifeUp";
        Set(soundManager, "clips", clips.Split(',').Select(name => new AudioClip { name = name }).ToArray());
        GameControl gameControl = Add<GameControl>(Make("GameControl"));
        // With 2, ExpDown succeeds twice and then returns false.
        Set(gameControl, "expLevel", 2);
        bonus = Add<Bonus>(Make("Bonus"));
        Set(gameControl, "bonus", bonus);
        Set(bonus, "color", new Color(1, 0.8f, 0, 1));
        Set(bonus, "platform", platform);
        Set(bonus, "pool", pickups);
        Set(bonus, "info", info);
        Set(bonus, "shield", shield.transform);
        Set(bonus, "shieldAnimator", shield);
        Set(bonus, "liserLine", liserLine);
        Set(bonus, "liserLineColor", new[] { Color.red, Color.green });
        Set(bonus, "wave", wave);
        Set(bonus, "colorCircle", new Color(0.6f, 0.6f, 0.7f, 1));
        Set(bonus, "colorDamage", new Color(0, 0.6f, 1, 1));
        // activeOnly is false here, so inactive objects such as bullets and pickups also wake now.
        // This is how PoolComponent finds its Rigidbody2D before the bullet is ever used.
        Call("Awake", false);
        Call("Start", false);
    }

    /// <summary>
    /// One frame: Update, then LateUpdate, of every active behaviour that has them.
    /// </summary>
    public void Frame(float deltaTime)
    {
        // This is set before the Update pass, so every script sees this frame's length.
        Time.deltaTime = deltaTime;
        // Behaviours on inactive objects, or under inactive parents, are skipped.
        Call("Update", true);
        Call("LateUpdate", true);
    }

    public static object Get(object target, string field)
    {
        return Field(target, field).GetValue(target);
    }

    private static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    private static FieldInfo Field(object target, string field)
    {
        // These flags find public and private instance fields, but not a private field declared in
        // a base class. An unknown name gives null, and Get or Set then throws
        // NullReferenceException.
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        // This only records the link; positions do not follow the parent.
        made.transform.SetParent(parent == null ? null : parent.transform);
        made.SetActive(active);
        return made;
    }

    private T Add<T>(GameObject target) where T : MonoBehaviour, new()
    {
        T behaviour = target.AddComponent<T>();
        behaviours.Add(behaviour);
        return behaviour;
    }

    private void Call(string method, bool activeOnly)
    {
        foreach (MonoBehaviour behaviour in behaviours)
        {
            // The method is looked up on the runtime type, private ones included, and a behaviour
            // without it is skipped.
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && (!activeOnly || behaviour.isActiveAndEnabled))
            {
                // DoNotWrapExceptions lets an exception from the game method surface as itself
                // rather than inside a TargetInvocationException.
                info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
