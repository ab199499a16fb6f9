using UnityEngine;

/// <summary>
/// Plays the slide clip looped on this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour {

    public AudioClip slideClip;
    public static AudioManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Called every frame while sliding, so a clip that already plays is not restarted.
    /// </summary>
    public void PlayClipSlide()
    {
        if (audio.isPlaying)
            return;

        audio.clip = slideClip;
        audio.loop = true;
        audio.Play();
    }

    public void StopClipSlide()
    {
        audio.Stop();
    }
}
