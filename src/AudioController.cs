using UnityEngine;

/// <summary>
/// Plays each AudioType's clip, found by its name, through one AudioSource.
/// </summary>
public class AudioController : MonoBehaviour
{
	public static AudioController instance;
	
	public AudioSource audioSource;
	
	private void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void play(AudioType type)
	{
		audioSource.PlayOneShot((AudioClip)Resources.Load(type.ToString(), typeof(AudioClip)));
	}
}
