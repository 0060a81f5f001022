/*
 * Each test builds a fresh Scene, whose Awake and Start calls reset score, life, damage and the
 * bonus state. The constructor sets LevelSelect.current itself, because no Awake does. The tests
 * drive the game with Bonus.Get, Catch, Frames and direct calls, and assert on the scene's objects
 * and the game's statics. Catch seeds UnityEngine.Random, which here wraps System.Random, so each
 * chosen case rests on that sequence. Frames defaults to 0.5 s a frame, so 120 frames are 60 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the bonus system does, then the rules they rest on, each from the
/// example's scene. A caught case is chosen by a seed that makes Random.Range(0, 38) draw it.
/// </summary>
public class BonusTests
{
    private readonly Scene scene;

    public BonusTests()
    {
        LevelSelect.current = 1;
        scene = new Scene();
    }

    /// <summary>
    /// Seeds are tried from 0 upward until the first draw matches. An effect outside 0..37 never
    /// matches, and the loop never ends.
    /// </summary>
    private void Catch(int effect)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(0, 38) == effect)
            {
                // The probe used up a draw, so the seed is set again and Effect starts from the
                // same sequence.
                Random.InitState(seed);
                scene.bonus.Effect();
                return;
            }
        }
    }

    private void Frames(int count, float deltaTime = 0.5f)
    {
        for (int i = 0; i < count; i++)
        {
            scene.Frame(deltaTime);
        }
    }

    private PoolComponent[] Active(string pool)
    {
        // Bullets are told apart by object name, which is their pool's name.
        return scene.bullets.Where(b => b.name == pool && b.gameObject.activeSelf).ToArray();
    }

    private void AssertInfo(string text, Color color, string sound)
    {
        Assert.Equal(text, scene.info.text);
        Assert.Equal(color, scene.info.color);
        // clip is the last one played; it is null, and this throws, if nothing has played.
        Assert.Equal(sound, scene.sound.clip.name);
    }

    [Fact]
    public void Spawn()
    {
        Bonus.Get(new Vector2(1, 5));
        Assert.True(scene.pickups[0].gameObject.activeSelf);
        Assert.False(scene.pickups[1].gameObject.activeSelf);
        Assert.Equal(new Vector3(1, 5, 0), scene.pickups[0].tr.position);
        Assert.Equal(Scene.Get(scene.bonus, "color"), scene.pickups[0].rot.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void Fall()
    {
        Bonus.Get(new Vector2(0, 5));
        // Ten 0.02 s frames move the pickup from y 5 to 4 and turn its sprite 50 degrees, which is
        // 5 units and 250 degrees a second. Four 0.5 s frames later (y -6 at that speed) it is
        // still active, and the next frame removes it.
        Frames(10, 0.02f);
        Assert.Equal(4, scene.pickups[0].tr.position.y, 3);
        Assert.Equal(50, scene.pickups[0].rot.rotation.eulerAngles.z);
        Frames(4);
        Assert.True(scene.pickups[0].gameObject.activeSelf);
        Frames(1);
        Assert.False(scene.pickups[0].gameObject.activeSelf);
    }

    [Fact]
    public void InfoTextFades()
    {
        scene.info.color = Color.white;
        Frames(1);
        // One 0.5 s frame takes 0.0085 off a full alpha.
        Assert.Equal(1 - 0.0085f, scene.info.color.a, 4);
    }

    [Fact]
    public void Score()
    {
        // Case 0 adds 10 and case 7 takes 15, so the score is 10 - 15 = -5. Only the info text
        // reports what case 37 adds, so the amount is parsed back from there.
        Catch(0);
        AssertInfo("+10", Color.white, "coin");
        Catch(7);
        Assert.Equal(-5, GameControl.score);
        AssertInfo("-15", Color.red, "coin");
        Catch(37);
        Assert.Equal(-5 + int.Parse(scene.info.text), GameControl.score);
    }

    [Fact]
    public void Guns()
    {
        // At 0.3 s a frame, the first frame fires nothing and the second fires one bullet01 upward
        // at bulletSpeed 10. The gun is still on after 11 frames (3.3 s) and off after 12 (3.6 s),
        // with all six bullet01 in flight.
        Catch(6);
        Assert.True(scene.gun.gameObject.activeSelf);
        Assert.True(scene.gun.GetBool("OFF"));
        Assert.Equal("bonus_laser", scene.sound.clip.name);
        Frames(1, 0.3f);
        Assert.Empty(Active("bullet01"));
        Frames(1, 0.3f);
        Assert.Equal(Vector2.up * 10, Active("bullet01").Single().m_Rigidbody.velocity);
        Assert.Equal("laser", scene.sound.clip.name);
        Frames(9, 0.3f);
        Assert.True(scene.gun.gameObject.activeSelf);
        Frames(1, 0.3f);
        Assert.Equal(6, Active("bullet01").Length);
        Assert.False(scene.gun.gameObject.activeSelf);
    }

    [Fact]
    public void BulletRain()
    {
        // After one 0.6 s frame, a single bullet05 is at the top edge, y 9.6, within the screen's
        // x range. It falls at 10 and has one of its colours. Twenty more frames put all ten in
        // flight.
        Catch(31);
        Catch(31);
        Frames(1, 0.6f);
        PoolComponent drop = Active("bullet05").Single();
        Assert.Equal(9.6f, drop.transform.position.y, 3);
        Assert.InRange(drop.transform.position.x, -5.4f, 5.4f);
        Assert.Equal(Vector2.down * 10, drop.m_Rigidbody.velocity);
        Assert.NotEqual(Color.white, drop.GetComponent<SpriteRenderer>().color);
        Assert.Equal("bullet", scene.sound.clip.name);
        Frames(20, 0.6f);
        Assert.Equal(10, Active("bullet05").Length);
    }

    [Fact]
    public void ShieldBlinksAt55AndEndsAt60()
    {
        // 110 frames (55 s) show no blink and the 111th starts it. A second catch restarts the
        // timer, so the shield is still up after 120 more frames (60 s) and gone one frame later.
        Catch(10);
        Assert.True(scene.shield.gameObject.activeSelf);
        Assert.True(scene.shield.GetBool("ON"));
        Assert.Equal("shield_on", scene.sound.clip.name);
        Frames(110);
        Assert.False(scene.shield.GetBool("Blink"));
        Frames(1);
        Assert.True(scene.shield.GetBool("Blink"));
        Catch(10);
        Frames(120);
        Assert.True(scene.shield.gameObject.activeSelf);
        Frames(1);
        Assert.False(scene.shield.gameObject.activeSelf);
    }

    [Fact]
    public void Paddle()
    {
        // PlatformScale moves x by 0.25 a step: case 11 narrows 1 to 0.75, and two catches of 12
        // widen it to 1.25. Case 22 keeps the paddle's x, set to 2 just before, as the axis.
        Catch(11);
        Assert.Equal(0.75f, scene.platform.transform.localScale.x);
        Catch(12);
        Catch(12);
        Assert.Equal(1.25f, scene.platform.transform.localScale.x);
        Catch(16);
        Assert.True(scene.platform.sticky);
        Catch(24);
        Assert.True(scene.platform.GetComponent<Animator>().GetBool("Swing"));
        scene.platform.transform.position = new Vector3(2, -8, 0);
        Catch(22);
        Assert.Equal(-1, Bonus.invert);
        Assert.Equal(2, scene.platform.axis);
        Assert.Equal("inversion", scene.sound.clip.name);
    }

    [Fact]
    public void GhostAndSteelBalls()
    {
        // With ghost on, catching 13 and 23 adds no ball and no blink. The blocks are checked only
        // one frame after ghost ends. Level.Update runs in the Update pass, before the LateUpdate
        // in which GameControl calls Bonus.MyLateUpdate.
        Catch(14);
        Assert.True(Bonus.ballGhost);
        Assert.True(scene.blocks.All(b => b.isTrigger));
        Assert.Equal(new Color(1, 1, 1, 0.4f), scene.balls[0].color);
        Catch(13);
        Catch(23);
        Assert.Equal(1, BallManager.use.ballCount);
        Assert.False(Bonus.blink);
        Frames(61);
        Assert.False(Bonus.ballGhost);
        Assert.Equal(Color.white, scene.balls[0].color);
        Frames(1);
        Assert.DoesNotContain(scene.blocks, b => b.isTrigger);
        // Steel also sets ballGhost and shows the one active ball's circle in colorCircle, and
        // both end after 61 frames.
        Catch(17);
        Assert.True(Bonus.steel && Bonus.ballGhost);
        Assert.True(scene.circles[0].gameObject.activeSelf);
        Assert.Equal(Scene.Get(scene.bonus, "colorCircle"), scene.circles[0].color);
        Frames(61);
        Assert.False(Bonus.steel);
        Assert.False(scene.circles[0].gameObject.activeSelf);
    }

    [Fact]
    public void Balls()
    {
        // Damage goes 1 to 2 and back. Blink reaches every ball's animator, in play or not. At
        // level 1, case 28 leaves colorful off, and case 13 wakes the two waiting balls.
        Catch(20);
        Assert.Equal(2, BallManager.damage);
        AssertInfo("Damage +1", Color.green, "damage");
        Catch(21);
        Assert.Equal(1, BallManager.damage);
        Catch(23);
        Assert.True(Bonus.blink && scene.balls.All(b => b.GetComponent<Animator>().GetBool("Blink")));
        Catch(27);
        Assert.True(Bonus.noDamage);
        Assert.Equal(Scene.Get(scene.bonus, "colorDamage"), scene.circles[0].color);
        Catch(28);
        Assert.False(Bonus.colorful);
        Catch(13);
        Assert.Equal(3, BallManager.use.ballCount);
        Assert.Equal("balls", scene.sound.clip.name);
    }

    [Fact]
    public void LaserLineAndWave()
    {
        // The height of 19.2 equals the screen's world height, 2 × 9.6, and x stays within 4.9 of
        // the centre.
        Catch(19);
        Assert.True(scene.liserLine.isActiveAndEnabled);
        Assert.True(scene.liserLine._audio.isPlaying);
        Assert.InRange(scene.liserLine.transform.position.x, -4.9f, 4.9f);
        Assert.Equal(19.2f, scene.liserLine.transform.localScale.y, 3);
        Assert.Contains(scene.liserLine._SpriteRenderer.color, new[] { Color.red, Color.green });
        Catch(30);
        Assert.True(scene.wave.gameObject.activeSelf);
        Assert.Equal("ReColor", scene.sound.clip.name);
    }

    [Fact]
    public void LivesAndExperience()
    {
        // Life goes 3 to 4, then down by two; expLevel, set to 2 by Scene, drops to 1.
        Catch(34);
        Assert.Equal(4, GameControl.life);
        AssertInfo("+1UP", Color.green, "life-up");
        Catch(35);
        Catch(35);
        Assert.Equal(2, GameControl.life);
        AssertInfo("-1UP", Color.red, "life-down");
        Catch(33);
        Assert.Equal(1, Scene.Get(GameControl.Internal, "expLevel"));
        AssertInfo("↓↓↓ EXP ↓↓↓", Color.red, "level down");
    }

    [Fact]
    public void TimedEffectsEnd()
    {
        // 60 frames (30 s) keep sticky, inversion and noDamage, and the 61st ends them. Swing is
        // on at frame 80 and off at 81, and blink is off by frame 121.
        Catch(16);
        Catch(24);
        Catch(22);
        Catch(23);
        Catch(27);
        Frames(60);
        Assert.True(scene.platform.sticky && Bonus.invert < 0 && Bonus.noDamage);
        Frames(1);
        Assert.False(scene.platform.sticky || Bonus.invert < 0 || Bonus.noDamage || scene.circles[0].gameObject.activeSelf);
        Frames(19);
        Assert.True(scene.platform.GetComponent<Animator>().GetBool("Swing"));
        Frames(1);
        Assert.False(scene.platform.GetComponent<Animator>().GetBool("Swing"));
        Frames(40);
        Assert.False(Bonus.blink || scene.balls[0].GetComponent<Animator>().GetBool("Blink"));
    }

    [Fact]
    public void LevelUp()
    {
        scene.bonus.LifeUp();
        AssertInfo("↑↑↑ Level Up ↑↑↑", Color.magenta, "LifeUp");
    }

    [Fact]
    public void Reset()
    {
        // A pickup, a gun two frames into firing, shield, laser, inversion and ghost are all in
        // play when ResetBonus runs. Two more frames fire no bullet01, so the gun has stopped.
        Bonus.Get(Vector2.zero);
        Catch(6);
        Frames(2);
        Catch(10);
        Catch(19);
        Catch(22);
        Catch(14);
        Bonus.ResetBonus();
        Assert.False(scene.pickups[0].gameObject.activeSelf || scene.shield.gameObject.activeSelf || scene.liserLine._parent.activeSelf);
        Assert.Empty(Active("bullet01"));
        Assert.False(scene.liserLine._audio.isPlaying || Bonus.ballGhost);
        Assert.Equal(1, Bonus.invert);
        Assert.Equal(Color.clear, scene.info.color);
        Frames(2);
        Assert.Empty(Active("bullet01"));
    }

    [Fact]
    public void NewPickupOrGunIsDroppedWhileAllAreInPlay()
    {
        // There are six Gets for five slots, so the sixth, at x 5, is dropped.
        for (int i = 0; i < 6; i++)
        {
            Bonus.Get(new Vector2(i, 5));
        }
        Assert.All(scene.pickups, p => Assert.True(p.gameObject.activeSelf));
        Assert.DoesNotContain(scene.pickups, p => p.tr.position.x == 5);
        Catch(6);
        // Case 25 also arms bullet01. After 20 frames (10 s), a further catch of 6 leaves the gun
        // off.
        Catch(25);
        Assert.Equal("bullet01", Scene.Get(scene.platform, "bullet"));
        Frames(20);
        Catch(6);
        Assert.False(scene.gun.gameObject.activeSelf);
    }

    [Fact]
    public void LimitsHoldDamageLivesAndExperience()
    {
        // Eight rounds would take damage from 1 to 9 and life from 3 to 11, so the asserts show
        // caps of 8 and 5.
        for (int i = 0; i < 8; i++)
        {
            Catch(20);
            Catch(34);
        }
        Assert.Equal(8, BallManager.damage);
        Assert.Equal(5, GameControl.life);
        // Six rounds take life from 5 to 0 and expLevel from 2 to 0, where ExpDown stops. At those
        // limits, cases 33 and 35 write no text.
        for (int i = 0; i < 6; i++)
        {
            Catch(35);
            Catch(33);
        }
        Assert.Equal(0, GameControl.life);
        Assert.Equal(0, Scene.Get(GameControl.Internal, "expLevel"));
        scene.info.text = "";
        Catch(33);
        Catch(35);
        Assert.Equal("", scene.info.text);
    }

    [Fact]
    public void LevelsAboveFiftyAddGun04AndReColor()
    {
        // At level 50, case 29 starts no gun and 28 sets colorful without reColor. At 51, case 29
        // arms bullet04 and 28 sets reColor, and both flags clear after 61 frames.
        LevelSelect.current = 50;
        Catch(29);
        Assert.False(scene.gun.gameObject.activeSelf);
        Catch(28);
        Assert.True(Bonus.colorful && !Bonus.reColor);
        LevelSelect.current = 51;
        Catch(29);
        Assert.Equal("bullet04", Scene.Get(scene.platform, "bullet"));
        Catch(28);
        Assert.True(Bonus.reColor);
        Frames(61);
        Assert.False(Bonus.colorful || Bonus.reColor);
    }

    [Fact]
    public void StopPausesTimersButPickupsFall()
    {
        // While stop is on, 100 frames (50 s) leave sticky set, yet the pickup still falls out of
        // play. Once stop is off, 61 frames end sticky.
        Catch(16);
        Bonus.Get(new Vector2(0, 5));
        GameControl.stop = true;
        Frames(100);
        Assert.True(scene.platform.sticky);
        Assert.False(scene.pickups[0].gameObject.activeSelf);
        GameControl.stop = false;
        Frames(61);
        Assert.False(scene.platform.sticky);
    }
}
