/*
 * After startDelay, a coroutine steps one sprite every Delay seconds. AnimationType 2 plays once,
 * 3 ping-pongs and 4 loops; any other value shows nothing new. PlayCount is the shared frame
 * cursor.
 */
using UnityEngine;
using System.Collections;

public class UI_Animation : MonoBehaviour
{
	public int AnimationType = 0;

	public int TextureCount = 1;

	public Sprite[] textures = new Sprite[1];

	public int PlayCount = 0;

	public SpriteRenderer spriteRenderer;

	bool bPingpong = false;

	public float Delay = 0f;

	public float startDelay = 0f;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("Animate");
	}

	IEnumerator Animate ()
	{
		yield return new WaitForSeconds(startDelay);
		while (true) {
			switch (AnimationType) {
			case 2:
				AnimationPlay ();
				break;
			case 3:
				AnimationPingpong ();
				break;
			case 4:
				AnimationLoop ();
				break;
			}
			yield return new WaitForSeconds (Delay);
		}
	}

	/// <summary>
	/// Stops on the last frame, leaving PlayCount equal to TextureCount.
	/// </summary>
	void AnimationPlay ()
	{
		if (PlayCount < TextureCount) {
						spriteRenderer.sprite = textures [PlayCount++];
				} 
		}

		/// <summary>
		/// With TextureCount 3, it shows frames 0,1,2,2,1,0,0,1…; each end frame repeats because
		/// the cursor is reset onto it.
		/// </summary>
		void AnimationPingpong ()
		{
				if (bPingpong) {
						spriteRenderer.sprite = textures [PlayCount--];
						if (PlayCount < 0) {
								PlayCount++;
								bPingpong = false;
						}
				} else {

						spriteRenderer.sprite = textures [PlayCount++];
						if (PlayCount == TextureCount) {
								PlayCount--;
								bPingpong = true;
						}
				}
		}

	/// <summary>
	/// Wraps to frame 0 after the last one.
	/// </summary>
	void AnimationLoop ()
	{
		if (PlayCount == TextureCount) {
			PlayCount = 0;
		} 
		spriteRenderer.sprite = textures [PlayCount++];
	}
}
