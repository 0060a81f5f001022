using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioClip[] clips;
    private static SoundManager _int;
    void Awake()
    {
        _int = this;
    }
    /// <summary>
    /// Plays the clip of that name. An unknown name plays nothing.
    /// </summary>
    public static void PlayBonusSound(string name)
    {
        foreach (AudioClip clip in _int.clips)
        {
            if (clip.name == name)
            {
                _int.source.clip = clip;
                _int.source.Play();
                return;
            }
        }
    }
}
