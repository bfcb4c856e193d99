// The shop's sound effects.
using UnityEngine;

public class OtoUI
{
	AudioSource se = new AudioSource();
	AudioClip cheen = new AudioClip("cheen");

	public void playCheen() {
		se.PlayOneShot(cheen);
	}
}
