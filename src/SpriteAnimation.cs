/*
 * Frame animation on the SpriteRenderer of the same object: shows sprites in turn, one every
 * frameTime seconds, looping. Disabling the component stops it on the current frame.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimation : MonoBehaviour
{
	public List<Sprite> sprites = new List<Sprite>();
	public float frameTime = 0.15f;

	private SpriteRenderer spriteRenderer;
	private int frame;
	private float frameTimer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		frameTimer += Time.deltaTime;
		if (frameTimer < frameTime || spriteRenderer == null || sprites == null || sprites.Count == 0)
		{
			return;
		}
		frameTimer -= frameTime;
		frame = (frame + 1) % sprites.Count;
		spriteRenderer.sprite = sprites[frame];
	}
}
