using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    public static SoundsManager instance;

    public AudioClip bounceAudio, brickHitAudio, coinAudio, gameOverAudio, levelCompletedAudio;
    AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayBounceAudio()
    {
        audioSource.PlayOneShot(bounceAudio);
    }

    public void PlayBrickHitAudio()
    {
        audioSource.PlayOneShot(brickHitAudio);
    }

    public void PlayCoinAudio()
    {
        audioSource.PlayOneShot(coinAudio);
    }

    public void PlayGameOverAudio()
    {
        audioSource.PlayOneShot(gameOverAudio);
    }

    public void PlayLevelCompletedAudio()
    {
        audioSource.PlayOneShot(levelCompletedAudio);
    }
}
