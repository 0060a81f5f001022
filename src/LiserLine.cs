using UnityEngine;

/// <summary>
/// The laser line. Bonus shows it through _parent, the object above it.
/// </summary>
public class LiserLine : MonoBehaviour
{
    public GameObject _parent;
    public AudioSource _audio;
    public SpriteRenderer _SpriteRenderer;
}
