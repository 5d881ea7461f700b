using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    // One source for each sound, named after it.
    public AudioSource[] sounds;

    void Awake()
    {
        instance = this;
    }

    public void Play(string name)
    {
        System.Array.Find(sounds, sound => sound.name == name).Play();
    }
}
