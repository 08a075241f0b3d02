/*
 * Exposes the most recently awakened instance globally and forwards one-shot FMOD sounds to a
 * world position.
 */
using UnityEngine;
using FMODUnity;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance { get; private set; }
    private void Awake()
    {
        instance = this;
    }

    public void PlayOneShot(EventReference sound, Vector3 worldPos)
    {
        FMODUnity.RuntimeManager.PlayOneShot(sound, worldPos);
    }
}
