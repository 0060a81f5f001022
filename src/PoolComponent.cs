/*
 * Keeps a bullet's Rigidbody2D, found once on Awake, and paints its sprite one of its serialized
 * colours at random.
 */
using UnityEngine;

/// <summary>
/// A pooled bullet.
/// </summary>
public class PoolComponent : MonoBehaviour
{
    [SerializeField]
    private Color[] colors;
    public Rigidbody2D m_Rigidbody { get; private set; }
    void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
    }
    public void SetBulletColors()
    {
        GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
    }
}
