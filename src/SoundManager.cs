using UnityEngine;

/// <summary>
/// Music and sound effects, with clips from Resources/Sound. It sits in the first scene and stays.
/// </summary>
public class SoundManager : MonoBehaviour
{
    static SoundManager instance;

    [SerializeField] private AudioSource bgmSource;   // BGM
    [SerializeField] private AudioSource seSource;    // SE

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Loops the music named; the music already playing goes on.
    /// </summary>
    public static void PlayBgm(string bgmName)
    {
        AudioSource source = instance.bgmSource;
        if (source.isPlaying && source.clip.name == bgmName)
        {
            return;
        }
        source.clip = Resources.Load<AudioClip>("Sound/" + bgmName);
        source.loop = true;
        source.Play();
    }

    public static void PlaySe(string seName)
    {
        instance.seSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + seName));
    }
}
