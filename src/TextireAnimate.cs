/*
 * Swaps the material's main texture through the textures array, one frame every changeInterval
 * seconds, timed from game start; an empty array is skipped.
 */
using System;
using UnityEngine;

[Serializable]
public class TextireAnimate : MonoBehaviour
{
	public Texture[] textures;
	public float changeInterval;
	public TextireAnimate()
	{
		changeInterval = 0.33f;
	}

	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (textures.Length == 0)
		{
			return;
		}
		// With Time.time 1.0 and interval 0.33 the frame is 3, and with 3 textures 3 % 3 = 0.
		int frame = (int)(Time.time / changeInterval);
		frame = frame % textures.Length;
		renderer.material.mainTexture = textures[frame];
	}

}
