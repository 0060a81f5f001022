using UnityEngine;

/// <summary>
/// A falling bonus pickup. Bonus moves it through tr and spins its sprite through rot.
/// </summary>
public class BonusComponent : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sprite;
    public Transform tr { get { return transform; } }
    public Transform rot { get { return sprite.transform; } }
    public void Visible(Color color)
    {
        sprite.color = color;
    }
    /// <summary>
    /// Deactivating the pickup frees its slot for Bonus.Get.
    /// </summary>
    public void Invisible()
    {
        gameObject.SetActive(false);
    }
}
