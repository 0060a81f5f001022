/*
 * Runs the falling bonus pickups and the timed power-ups they grant. Awake stores the one instance
 * in a static field, and the static ResetBonus and Get reach the instance through it, so Awake
 * must run before either is called. Get activates an idle pickup at a position. MyLateUpdate runs
 * only when other code calls it: it moves the pickups, fades the info text and, unless the game is
 * stopped, advances each active effect's timer and undoes the effect once the timer passes its
 * limit. Effect applies one random outcome, and the static flags let other classes read which
 * effects are on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{
    [SerializeField]
    private Color color;
    [SerializeField]
    private Platform platform;
    [SerializeField]
    private BonusComponent[] pool;
    /// <summary>
    /// Serves two purposes: world units per second for falling, and degrees added per call when
    /// spinning.
    /// </summary>
    [SerializeField]
    private float speed = 5;
    [SerializeField]
    private Text info;
    [SerializeField]
    private Transform shield;
    [SerializeField]
    private Animator shieldAnimator;
    [SerializeField]
    private LiserLine liserLine;
    [SerializeField]
    private Color[] liserLineColor;
    [SerializeField]
    private Wave wave;
    [SerializeField]
    private Color colorCircle;
    [SerializeField]
    private Color colorDamage;
    /// <summary>
    /// True during both the ghost and the steel-ball effects, which share one timer; steel tells
    /// the two apart.
    /// </summary>
    public static bool ballGhost { get; private set; }
    /// <summary>
    /// ResetBonus sets this to 1 and the inversion case sets it to -1; its timer only runs while it
    /// is negative.
    /// </summary>
    public static float invert { get; private set; }
    public static bool steel { get; set; }
    public static bool blink { get; private set; }
    public static bool noDamage { get; private set; }
    public static bool colorful { get; private set; }
    /// <summary>
    /// Only the colorful case sets this, and only past level 50; the colorful timeout and
    /// ResetBonus clear it.
    /// </summary>
    public static bool reColor { get; private set; }
    /// <summary>
    /// The instance set in Awake; every static entry point goes through it.
    /// </summary>
    private static Bonus _int;
    private float distance;
    /// <summary>
    /// Apart from shieldTime, which holds the shield's length, these count elapsed seconds up from
    /// zero and are compared with each effect's limit in MyLateUpdate.
    /// </summary>
    private float timeout_bullet, timeout_shield, shieldTime, timeoutGhost, timeoutSticky, timeout_invert, timeout_blink, timeout_swing, timeout_noDamage, timeout_colorful;
    /// <summary>
    /// Seconds since the last bullet05 drop.
    /// </summary>
    private float time_b;
    /// <summary>
    /// World points 50 pixels inside the left and right screen edges at the top; only their x
    /// values are used, as the range for random positions.
    /// </summary>
    private Vector2 min, max;
    /// <summary>
    /// shot is the number of platform shots left; bullet is the number of bullet05 drops left.
    /// </summary>
    private int shot, bullet;
    /// <summary>
    /// Arms the shield's Blink trigger so that it fires once per shield.
    /// </summary>
    private bool sticky, swing, shieldBlink;
    void Awake()
    {
        _int = this;
        min = Camera.main.ScreenToWorldPoint(new Vector2(50, Screen.height));
        max = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width - 50, Screen.height));
        // World distance between the top and bottom of the screen at its left edge, which is the
        // screen height in world units.
        distance = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)), Camera.main.ScreenToWorldPoint(Vector2.zero));
        // Stretches the laser line on y so that it spans the whole screen height.
        liserLine.transform.localScale = new Vector3(1, distance, 1);
    }
    /// <summary>
    /// Seconds between platform shots; each gun case sets it before starting the gun.
    /// </summary>
    float gunTime = 0;
    /// <summary>
    /// Turns off every pickup and every effect, then resets the object pools.
    /// </summary>
    public static void ResetBonus()
    {
        _int.ResetBonus_int();
        Pool.ResetPools();
    }
    public static void Get(Vector2 position)
    {
        _int.Get_int(position);
    }
    /// <summary>
    /// Takes the first inactive pickup in the array; if all of them are active, the request is
    /// dropped without effect.
    /// </summary>
    private void Get_int(Vector2 position)
    {
        for (int i = 0; i < pool.Length; i++)
        {
            if (!pool[i].isActiveAndEnabled)
            {
                pool[i].Visible(color);
                pool[i].tr.position = position;
                pool[i].gameObject.SetActive(true);
                return;
            }
        }
    }
    /// <summary>
    /// Each flag and timer is cleared together with the matching undo call on BallManager, the
    /// platform, the wave or the laser, so no effect is left half on. A clear info color hides the
    /// text.
    /// </summary>
    private void ResetBonus_int()
    {
        for (int i = 0; i < pool.Length; i++)
        {
            pool[i].gameObject.SetActive(false);
        }
        liserLine._audio.Stop();
        liserLine._parent.SetActive(false);
        shield.gameObject.SetActive(false);
        ballGhost = false;
        steel = false;
        sticky = false;
        platform.Sticky(false);
        shot = 0;
        timeout_bullet = 0;
        timeout_shield = 0;
        shieldTime = 0;
        timeoutGhost = 0;
        timeoutSticky = 0;
        invert = 1;
        timeout_invert = 0;
        blink = false;
        timeout_blink = 0;
        BallManager.use.ResetBlink();
        platform.ResetSwing();
        swing = false;
        timeout_swing = 0;
        noDamage = false;
        timeout_noDamage = 0;
        timeout_colorful = 0;
        colorful = false;
        BallManager.use.ResetColorful();
        wave.StopWave();
        shieldBlink = false;
        BallManager.use.ResetCircle();
        BallManager.use.ResetGhost();
        bullet = 0;
        time_b = 0;
        info.color = Color.clear;
        reColor = false;
    }
    public void MyLateUpdate()
    {
        // This loop runs even while GameControl.stop is set, so pickups keep falling while the
        // effect timers freeze.
        for (int i = 0; i < pool.Length; i++)
        {
            if (pool[i].isActiveAndEnabled)
            {
                pool[i].tr.Translate(Vector3.down * speed * Time.deltaTime);
                pool[i].rot.Rotate(Vector3.forward * speed);
                // A pickup is handed to Invisible once it drops below the platform's y.
                if (pool[i].tr.position.y < platform.transform.position.y)
                {
                    pool[i].Invisible();
                }
            }
        }
        // Each call moves the text color 0.85% of the remaining way to clear, so the fade depends
        // on how often this runs. An alpha of 1 falls to about 0.43 after 100 calls.
        info.color = Color.Lerp(info.color, Color.clear, 0.0085f);
        if (GameControl.stop)
        {
            return;
        }
        // Bullet05 rain drops one bullet every time time_b passes 0.5 s. Resetting to 0 loses the
        // overshoot, so 10 drops take a little over 5 seconds.
        if (bullet > 0)
        {
            time_b += Time.deltaTime;
            if (time_b > 0.5f)
            {
                time_b = 0;
                bullet -= 1;
                // Spawns at a random x between min and max, at the y of GameControl.topCorners[2],
                // and falls at 10 units per second.
                PoolComponent drop = Pool.GetObject("bullet05", new Vector2(Random.Range(min.x, max.x), GameControl.topCorners[2].y), Quaternion.identity);
                drop.SetBulletColors();
                drop.m_Rigidbody.velocity = Vector2.down * 10;
                SoundManager.PlayBonusSound("bullet");
            }
        }
        // Limits in seconds: colorful 30, no damage 30, swing 40, blink 60, inversion 30, ghost or
        // steel 30, sticky 30.
        if (colorful)
        {
            timeout_colorful += Time.deltaTime;
            if (timeout_colorful > 30)
            {
                reColor = false;
                colorful = false;
                timeout_colorful = 0;
                BallManager.use.ResetColorful();
            }
        }
        if (noDamage)
        {
            timeout_noDamage += Time.deltaTime;
            if (timeout_noDamage > 30)
            {
                noDamage = false;
                timeout_noDamage = 0;
                BallManager.use.ResetCircle();
            }
        }
        if (swing)
        {
            timeout_swing += Time.deltaTime;
            if (timeout_swing > 40)
            {
                swing = false;
                timeout_swing = 0;
                platform.ResetSwing();
            }
        }
        if (blink)
        {
            timeout_blink += Time.deltaTime;
            if (timeout_blink > 60)
            {
                blink = false;
                timeout_blink = 0;
                BallManager.use.ResetBlink();
            }
        }
        if (invert < 0)
        {
            timeout_invert += Time.deltaTime;
            if (timeout_invert > 30)
            {
                timeout_invert = 0;
                invert = 1;
            }
        }
        // Expiry also clears steel, because the steel-ball case uses the same flag and timer.
        if (ballGhost)
        {
            timeoutGhost += Time.deltaTime;
            if (timeoutGhost > 30)
            {
                timeoutGhost = 0;
                ballGhost = false;
                steel = false;
                BallManager.use.ResetCircle();
                BallManager.use.ResetGhost();
            }
        }
        // The first shot comes gunTime seconds after pickup. With bullet01, 6 shots at 0.5 s take
        // about 3 s, and StopGun follows the last shot.
        if (shot > 0)
        {
            timeout_bullet += Time.deltaTime;
            if (timeout_bullet > gunTime)
            {
                timeout_bullet = 0;
                shot -= 1;
                platform.Shot();
                SoundManager.PlayBonusSound("laser");
                if (shot == 0)
                {
                    platform.StopGun();
                }
            }
        }
        if (shieldTime > 0)
        {
            timeout_shield += Time.deltaTime;
            // Fires the Blink trigger once, 5 seconds before the end; with shieldTime 60 that is
            // after 55 s.
            if (shieldBlink && timeout_shield > shieldTime - 5)
            {
                shieldBlink = false;
                shieldAnimator.SetTrigger("Blink");
            }
            if (timeout_shield > shieldTime)
            {
                timeout_shield = 0;
                shieldTime = 0;
                shield.gameObject.SetActive(false);
            }
        }
        if (sticky)
        {
            timeoutSticky += Time.deltaTime;
            if (timeoutSticky > 30)
            {
                timeoutSticky = 0;
                sticky = false;
                platform.Sticky(false);
            }
        }
    }
    /// <summary>
    /// Shows the message in magenta; MyLateUpdate then fades it out.
    /// </summary>
    public void LifeUp()
    {
        info.text = "↑↑↑ Level Up ↑↑↑";
        info.color = Color.magenta;
        SoundManager.PlayBonusSound("LifeUp");
    }
    public void Effect()
    {
        // Int Random.Range excludes its upper bound, so rand is 0..37, one case each with equal
        // odds, and points is 1..49. When a case's condition fails, the pickup does nothing at all:
        // no text and no sound.
        int rand = Random.Range(0, 38);
        int points = Random.Range(1, 50);
        switch (rand)
        {
            case 0://+10
                GameControl.score += 10;
                info.text = "+10";
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 1://+3
                GameControl.score += 3;
                info.text = "+3";
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 2://+0
                info.text = "+0";
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 3://+50
                GameControl.score += 50;
                info.text = "+50";
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 4://+25
                GameControl.score += 25;
                info.text = "+25";
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 5://+5
                GameControl.score += 5;
                info.text = "+5";
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 6://gun bullet01
                // Refused while any bullet01 from a pool is still active or while any gun still
                // has shots left, so guns never stack.
                if (!Pool.CheckActiveInPool("bullet01") && shot == 0)
                {
                    gunTime = 0.5f;
                    shot = 6;
                    platform.StartGun("bullet01");
                    platform.GunAnim("OFF");
                    SoundManager.PlayBonusSound("bonus_laser");
                }
                break;
            case 7://-15
                GameControl.score -= 15;
                info.text = "-15";
                info.color = Color.red;
                SoundManager.PlayBonusSound("coin");
                break;
            case 8://-25
                GameControl.score -= 25;
                info.text = "-25";
                info.color = Color.red;
                SoundManager.PlayBonusSound("coin");
                break;
            case 9://-2
                GameControl.score -= 2;
                info.text = "-2";
                info.color = Color.red;
                SoundManager.PlayBonusSound("coin");
                break;
            case 10://shield on
                // Taking a shield again rearms the blink and restarts the full 60 seconds.
                shieldBlink = true;
                timeout_shield = 0;
                shieldTime = 60;
                shield.gameObject.SetActive(true);
                SoundManager.PlayBonusSound("shield_on");
                shieldAnimator.SetTrigger("ON");
                break;
            case 11://platform smaller
                // Only the sign is passed, and PlatformScale decides what it means.
                platform.PlatformScale(1);
                break;
            case 12://platform larger
                platform.PlatformScale(-1);
                break;
            case 13://multy shot
                // Needs exactly one ball and neither ghost nor steel active.
                if (BallManager.use.ballCount == 1 && !steel && !ballGhost)
                {
                    BallManager.use.Multi();
                    SoundManager.PlayBonusSound("balls");
                }
                break;
            case 14://Ghost
                // Ghost and steel share ballGhost and timeoutGhost. Ghost calls BallManager.Ghost,
                // while steel sets steel and draws a colored circle.
                if (BallManager.use.ballCount == 1 && !steel && !blink && !noDamage && !colorful)
                {
                    timeoutGhost = 0;
                    ballGhost = true;
                    BallManager.use.Ghost();
                    GameControl.lastLevel.Ghost_ON();
                    SoundManager.PlayBonusSound("ghost");
                }
                break;
            case 15://-50
                GameControl.score -= 50;
                info.text = "-50";
                info.color = Color.red;
                SoundManager.PlayBonusSound("coin");
                break;
            case 16://Sticky
                if (BallManager.use.ballCount == 1)
                {
                    timeoutSticky = 0;
                    sticky = true;
                    platform.Sticky(true);
                    SoundManager.PlayBonusSound("Sticky");
                }
                break;
            case 17://Steel Ball
                if (BallManager.use.ballCount == 1 && !ballGhost && !blink && !noDamage && !colorful)
                {
                    timeoutGhost = 0;
                    ballGhost = true;
                    GameControl.lastLevel.Ghost_ON();
                    steel = true;
                    SoundManager.PlayBonusSound("balls of steel");
                    BallManager.use.Circle(colorCircle);
                }
                break;
            case 18://gun bullet02
                if (!Pool.CheckActiveInPool("bullet02") && shot == 0)
                {
                    gunTime = 0.75f;
                    shot = 3;
                    platform.StartGun("bullet02");
                    platform.GunAnim("OFF");
                    SoundManager.PlayBonusSound("bonus_laser");
                }
                break;
            case 19:
                // Ignored while the line is active. Otherwise it is placed at a random x at the
                // camera's y, takes a random color from liserLineColor and starts its sound;
                // nothing in this class turns it off except ResetBonus.
                if (!liserLine.isActiveAndEnabled)
                {
                    liserLine.transform.position = new Vector2(Random.Range(min.x, max.x), Camera.main.transform.position.y);
                    liserLine._SpriteRenderer.color = liserLineColor[Random.Range(0, liserLineColor.Length)];
                    liserLine._parent.SetActive(true);
                    liserLine._audio.Play();
                }
                break;
            case 20://damage up
                // The increment and decrement hold damage between 1 and 8, provided it starts in
                // that range.
                if (BallManager.damage < 8)
                {
                    BallManager.damage += 1;
                    info.text = "Damage +1";
                    info.color = Color.green;
                    SoundManager.PlayBonusSound("damage");
                }
                break;
            case 21://damage down
                if (BallManager.damage > 1)
                {
                    BallManager.damage -= 1;
                    info.text = "Damage -1";
                    info.color = Color.red;
                    SoundManager.PlayBonusSound("damage");
                }
                break;
            case 22://INVERSION
                // Taking inversion again restarts its 30 seconds. The platform position is read
                // through GetPosition right away.
                invert = -1;
                timeout_invert = 0;
                platform.GetPosition();
                SoundManager.PlayBonusSound("inversion");
                break;
            case 23://Blink
                if (!ballGhost && !steel && !colorful)
                {
                    BallManager.use.Blink();
                    blink = true;
                    timeout_blink = 0;
                    SoundManager.PlayBonusSound("blink");
                }
                break;
            case 24://Swing
                swing = true;
                timeout_swing = 0;
                platform.Swing();
                SoundManager.PlayBonusSound("swing");
                break;
            case 25://gun bullet03
                if (!Pool.CheckActiveInPool("bullet03") && shot == 0)
                {
                    gunTime = 0.25f;
                    shot = 20;
                    platform.StartGun("bullet03");
                    platform.GunAnim("ON");
                    SoundManager.PlayBonusSound("bonus_laser");
                }
                break;
            case 26://-0
                info.text = "-0";
                info.color = Color.red;
                SoundManager.PlayBonusSound("coin");
                break;
            case 27://No Damage
                if (!ballGhost && !steel && !colorful)
                {
                    noDamage = true;
                    timeout_noDamage = 0;
                    SoundManager.PlayBonusSound("No Damage");
                    BallManager.use.Circle(colorDamage);
                }
                break;
            case 28://colorful
                // Both branches check the same blocking effects; the only difference is that
                // reColor is also set past level 50.
                if (LevelSelect.current > 50 && !ballGhost && !blink && !steel)
                {
                    reColor = true;
                    colorful = true;
                    timeout_colorful = 0;
                    SoundManager.PlayBonusSound("colorful");
                }
                else if (LevelSelect.current <= 50 && !ballGhost && !blink && !steel)
                {
                    colorful = true;
                    timeout_colorful = 0;
                    SoundManager.PlayBonusSound("colorful");
                }
                break;
            case 29://gun bullet04
                // This gun is only given past level 50.
                if (LevelSelect.current > 50 && !Pool.CheckActiveInPool("bullet04") && shot == 0)
                {
                    gunTime = 1.5f;
                    shot = 3;
                    platform.StartGun("bullet04");
                    platform.GunAnim("OFF");
                    SoundManager.PlayBonusSound("bonus_laser");
                }
                break;
            case 30://ReColor
                wave.StartWave();
                SoundManager.PlayBonusSound("ReColor");
                break;
            case 31://bullet05
                // Only arms the rain; MyLateUpdate makes the drops and plays the sound for each
                // one.
                if (!Pool.CheckActiveInPool("bullet05") && bullet == 0)
                {
                    time_b = 0;
                    bullet = 10;
                }
                break;
            case 32://gun bullet06
                if (!Pool.CheckActiveInPool("bullet06") && shot == 0)
                {
                    gunTime = 0.3f;
                    shot = 10;
                    platform.StartGun("bullet06");
                    platform.GunAnim("ON");
                    SoundManager.PlayBonusSound("bonus_laser");
                }
                break;
            case 33://ExpDown
                // Text and sound follow only if ExpDown returns true.
                if (GameControl.Internal.ExpDown())
                {
                    info.text = "↓↓↓ EXP ↓↓↓";
                    info.color = Color.red;
                    SoundManager.PlayBonusSound("level down");
                }
                break;
            case 34://+1 UP
                // Lives go no higher than 5 through this case.
                if (GameControl.life < 5)
                {
                    GameControl.life += 1;
                    info.text = "+1UP";
                    info.color = Color.green;
                    SoundManager.PlayBonusSound("life-up");
                }
                break;
            case 35://-1 UP
                // Lives never drop below 0 here, because it needs at least 1.
                if (GameControl.life >= 1)
                {
                    GameControl.life -= 1;
                    info.text = "-1UP";
                    info.color = Color.red;
                    SoundManager.PlayBonusSound("life-down");
                }
                break;
            case 36://UP
                // Uses the random 1..49 amount; for example, points = 17 adds 17 and shows "+17".
                GameControl.score += points;
                info.text = "+" + points;
                info.color = Color.white;
                SoundManager.PlayBonusSound("coin");
                break;
            case 37://DOWN
                GameControl.score -= points;
                info.text = "-" + points;
                info.color = Color.red;
                SoundManager.PlayBonusSound("coin");
                break;
        }
    }
}
