/*
 * At Start, picks one clip at random from sounds and plays it on the required AudioSource.
 * Random.Range's exclusive upper bound makes every index from 0 to Length−1 possible, and an empty
 * array plays nothing.
 */
using UnityEngine;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class AudioRandomizer : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip[] sounds;
    private UnityEngine.AudioSource audioSource;

    public virtual void Start()
    {
        if (GetComponent(typeof(AudioSource)))
        {
            audioSource = (AudioSource)GetComponent(typeof(AudioSource));
        }
        if (audioSource != null && sounds.Length > 0)
        {
            audioSource.clip = sounds[UnityEngine.Random.Range(0, sounds.Length)];
            audioSource.Play();
        }
    }

    public virtual void Main()
    {
    }
}
