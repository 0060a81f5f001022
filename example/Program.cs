/*
 * Reads one command per line from standard input, splits it on spaces and dispatches on the first
 * word. Each case is guarded by a word count and number parsing, so a malformed line falls to the
 * default branch. A recognized command calls the game's statics or the one Scene's Bonus and
 * Frame, then prints a one-line summary read from that scene and those statics. A rejected line
 * prints an error and no summary.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then takes one command a line from standard input, making the
/// calls that the rest of the game would make, and prints the state after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The Scene constructor runs every Awake and Start, so score, life and damage hold their
        // starting values before the first command.
        Scene scene = new Scene();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            // An empty or all-space line yields no words, so FirstOrDefault gives null and the
            // line reaches the error branch.
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // This is set again for each line; only a parsed third word of "frames" replaces it.
            float deltaTime = 0.02f;
            switch (words.FirstOrDefault())
            {
                case "get" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                    Bonus.Get(new Vector2(x, y));
                    break;
                // && binds tighter than ||, so this accepts two words, or three with a parsed
                // delta. "frames" alone fails, because ElementAtOrDefault gives null and
                // int.TryParse rejects null. "frames 5 0.1" runs five 0.1 s frames, and a negative
                // count runs none.
                case "frames" when int.TryParse(words.ElementAtOrDefault(1), out int count) && (words.Length == 2 || words.Length == 3 && float.TryParse(words[2], out deltaTime)):
                    for (int i = 0; i < count; i++)
                    {
                        scene.Frame(deltaTime);
                    }
                    break;
                case "seed" when words.Length == 2 && int.TryParse(words[1], out int seed):
                    Random.InitState(seed);
                    break;
                case "effect" when words.Length == 1:
                    scene.bonus.Effect();
                    break;
                case "lifeup" when words.Length == 1:
                    scene.bonus.LifeUp();
                    break;
                case "reset" when words.Length == 1:
                    Bonus.ResetBonus();
                    break;
                case "stop" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                    GameControl.stop = words[1] == "on";
                    break;
                case "level" when words.Length == 2 && int.TryParse(words[1], out int level):
                    LevelSelect.current = level;
                    break;
                default:
                    System.Console.WriteLine("unknown command or bad number: " + line);
                    // continue skips the state line below.
                    continue;
            }
            System.Console.WriteLine(State(scene));
        }
    }

    /// <summary>
    /// null entries mark flags that are off and are filtered out, so the flag list is empty when
    /// none is set. Bullets are grouped by pool name in creation order, and every pool prints its
    /// active count, zero included.
    /// </summary>
    private static string State(Scene scene)
    {
        string[] flags = { Bonus.ballGhost ? "ghost" : null, Bonus.steel ? "steel" : null, Bonus.blink ? "blink" : null, Bonus.noDamage ? "noDamage" : null, Bonus.colorful ? "colorful" : null, Bonus.reColor ? "reColor" : null, scene.platform.sticky ? "sticky" : null };
        return "score " + GameControl.score + " life " + GameControl.life + " damage " + BallManager.damage
            + " | info \"" + scene.info.text + "\" alpha " + scene.info.color.a.ToString("0.##")
            + " | sound " + (scene.sound.clip == null ? "-" : scene.sound.clip.name)
            + " | pickups" + string.Concat(scene.pickups.Where(p => p.gameObject.activeSelf).Select(p => " " + Point(p.tr.position)))
            + " | flags " + string.Join(",", flags.Where(flag => flag != null))
            + " | invert " + Bonus.invert + " axis " + scene.platform.axis.ToString("0.##")
            + " | shield " + (scene.shield.gameObject.activeSelf ? "on" : "off")
            + " | gun " + (scene.gun.gameObject.activeSelf ? Scene.Get(scene.platform, "bullet") : "off")
            + " | scale " + scene.platform.transform.localScale.x
            + " | balls " + BallManager.use.ballCount + " circles " + scene.circles.Count(c => c.gameObject.activeSelf)
            + " | laser " + (scene.liserLine.isActiveAndEnabled ? "on" : "off") + " wave " + (scene.wave.gameObject.activeSelf ? "on" : "off")
            + " | bullets" + string.Concat(scene.bullets.GroupBy(b => b.name).Select(g => " " + g.Key + ":" + g.Count(b => b.gameObject.activeSelf)));
    }

    /// <summary>
    /// "0.##" keeps at most two decimals and drops trailing zeros, so 1.5 prints 1.5 and 2 prints
    /// 2.
    /// </summary>
    private static string Point(Vector3 point)
    {
        return point.x.ToString("0.##") + "," + point.y.ToString("0.##");
    }
}
