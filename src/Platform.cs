using UnityEngine;

/// <summary>
/// The paddle, with its gun, its size and the state that the ball's and the controls' code read.
/// </summary>
public class Platform : MonoBehaviour
{
    [SerializeField]
    private Animator gun;
    [SerializeField]
    private float bulletSpeed = 10;
    [SerializeField]
    private float scaleStep = 0.25f, minScale = 0.5f, maxScale = 2;
    private string bullet;
    /// <summary>
    /// Whether the ball sticks to the paddle when it lands.
    /// </summary>
    public bool sticky { get; private set; }
    /// <summary>
    /// The x that inverted controls mirror around, kept when the inversion starts.
    /// </summary>
    public float axis { get; private set; }
    public void StartGun(string bullet)
    {
        this.bullet = bullet;
        gun.gameObject.SetActive(true);
    }
    public void GunAnim(string state)
    {
        gun.SetTrigger(state);
    }
    public void Shot()
    {
        Pool.GetObject(bullet, gun.transform.position, Quaternion.identity).m_Rigidbody.velocity = Vector2.up * bulletSpeed;
    }
    public void StopGun()
    {
        gun.gameObject.SetActive(false);
    }
    /// <summary>
    /// 1 makes the paddle one step narrower, -1 one step wider, within minScale..maxScale.
    /// </summary>
    public void PlatformScale(int step)
    {
        Vector3 scale = transform.localScale;
        scale.x = System.Math.Clamp(scale.x - step * scaleStep, minScale, maxScale);
        transform.localScale = scale;
    }
    public void Sticky(bool on)
    {
        sticky = on;
    }
    public void GetPosition()
    {
        axis = transform.position.x;
    }
    public void Swing()
    {
        GetComponent<Animator>().SetBool("Swing", true);
    }
    public void ResetSwing()
    {
        GetComponent<Animator>().SetBool("Swing", false);
    }
}
