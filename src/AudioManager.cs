using UnityEngine;

/// <summary>
/// Plays the scene's named clips: sounds through one source, music through the other.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    /// <summary>
    /// Found lazily, as GameManager.Instance is, so it can be called from another script's OnEnable.
    /// </summary>
    private static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AudioManager>();
            }
            return instance;
        }
    }

    [SerializeField]
    private AudioSource soundSource;
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private AudioClip[] clips;

    public static void PlaySound(string name, float volume)
    {
        Instance.Play(Instance.soundSource, name, volume);
    }

    public static void PlayMusic(string name, float volume)
    {
        Instance.Play(Instance.musicSource, name, volume);
    }

    private void Play(AudioSource source, string clipName, float volume)
    {
        source.clip = System.Array.Find(clips, clip => clip.name == clipName);
        source.volume = volume;
        source.Play();
    }
}
