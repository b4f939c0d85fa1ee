/*
 * Frame animation on the UI Image of the same object: shows sprites in turn, one every frameTime
 * seconds, looping. Reset starts again from the first frame, e.g. after the sprites are swapped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageAnimation : MonoBehaviour
{
	public List<Sprite> sprites = new List<Sprite>();
	public float frameTime = 0.15f;

	private Image image;
	private int frame;
	private float frameTimer;

	void Awake()
	{
		image = GetComponent<Image>();
	}

	void Update()
	{
		frameTimer += Time.deltaTime;
		if (frameTimer < frameTime)
		{
			return;
		}
		frameTimer -= frameTime;
		frame++;
		ShowFrame();
	}

	public void Reset()
	{
		frame = 0;
		frameTimer = 0f;
		ShowFrame();
	}

	private void ShowFrame()
	{
		if (image == null || sprites == null || sprites.Count == 0)
		{
			return;
		}
		frame %= sprites.Count;
		image.sprite = sprites[frame];
	}
}
