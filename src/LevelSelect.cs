/// <summary>
/// The level chosen on the level select screen.
/// </summary>
public static class LevelSelect
{
    /// <summary>
    /// The number of the level being played, from 1.
    /// </summary>
    public static int current { get; set; } = 1;
}
