/*
 * Plays music and sound effects through two AudioSources that Awake adds to this object. One
 * loops, and each bgmPlay replaces its clip and volume; the other plays overlapping one-shot
 * effects.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip[] bgmClip = new AudioClip[19];
	public AudioClip[] seClip = new AudioClip[51];
	AudioSource bgmAS, seAS;

	void Awake ()
	{
		bgmAS = gameObject.AddComponent<AudioSource>();//BGM用(ループ)
		bgmAS.loop = true;
		seAS = gameObject.AddComponent<AudioSource>();//SE用
	}

	public void bgmPlay (int track, float vol)
	{
		bgmAS.clip = bgmClip[track];
		bgmAS.volume = vol;
		bgmAS.Play();
	}

	public void bgmStop ()
	{
		bgmAS.Stop();
	}

	public bool bgmCheck ()
	{
		return bgmAS.isPlaying;
	}

	public void bgmVolC (float vol)
	{
		bgmAS.volume = vol;
	}

	public void sePlay (int se, float vol)
	{
		seAS.PlayOneShot(seClip[se], vol);
	}
}
