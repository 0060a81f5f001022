using UnityEngine;

/// <summary>
/// The level in play, with its blocks' colliders. Awake makes it GameControl.lastLevel.
/// </summary>
public class Level : MonoBehaviour
{
    [SerializeField]
    private Collider2D[] blocks;
    void Awake()
    {
        GameControl.lastLevel = this;
    }
    /// <summary>
    /// Turns the blocks into triggers, so a ghost ball passes through them.
    /// </summary>
    public void Ghost_ON()
    {
        SetTrigger(true);
    }
    /// <summary>
    /// The blocks are solid again once the ghost (and steel) effect has ended.
    /// </summary>
    void Update()
    {
        if (!Bonus.ballGhost)
        {
            SetTrigger(false);
        }
    }
    private void SetTrigger(bool on)
    {
        foreach (Collider2D block in blocks)
        {
            block.isTrigger = on;
        }
    }
}
