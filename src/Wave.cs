using UnityEngine;

/// <summary>
/// The recolour wave.
/// </summary>
public class Wave : MonoBehaviour
{
    public void StartWave()
    {
        gameObject.SetActive(true);
    }
    public void StopWave()
    {
        gameObject.SetActive(false);
    }
}
