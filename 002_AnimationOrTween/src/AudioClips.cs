using UnityEngine;

/// <summary>
/// The game's sound effects, on the "Init" object; clip 0 is the coin sound.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioClips : MonoBehaviour
{
	public AudioClip[] clips;

	public void playAudioClip(int index)
	{
		audio.PlayOneShot(clips[index]);
	}
}
