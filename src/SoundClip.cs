using UnityEngine;

/// <summary>
/// A sound effect played through the AudioSource on the same object.
/// </summary>
public class SoundClip : MonoBehaviour
{
    public void PlayClip()
    {
        GetComponent<AudioSource>().Play();
    }
}
