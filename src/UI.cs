/*
 * Scales a GUITexture once, in Awake, by the screen's size relative to a 1920×1200 layout. It then
 * places the texture every frame at a percentage of the screen width and height. GUIRelative turns
 * a percentage into a pixel offset and negates it for Right and Bottom anchors.
 */
using System;
using UnityEngine;

public enum MUIxAnchor
{
	Left, Right
}

public enum MUIyAnchor
{
	Top, Bottom
}

public static class GUIRelative
{
	/// <summary>
	/// For example, width 1000, percentOffset 0.1 and a Right anchor give -100.
	/// </summary>
	public static float xPercentFrom(MUIxAnchor anchor, float width, float percentOffset) 
	{
		float offset = width * percentOffset;
		if (anchor == MUIxAnchor.Right)
		{
			offset = -offset;
		}
		return offset;
	}

	public static float yPercentFrom(MUIyAnchor anchor, float height, float percentOffset) 
	{
		float offset = height * percentOffset;
		if (anchor == MUIyAnchor.Bottom)
		{
			offset = -offset;
		}
		return offset;
	}
}

[Serializable]
public class UI : MonoBehaviour
{
	private GUITexture texture;
	public float xpercentage;
	public float ypercentage;
	public MUIxAnchor anchorx;
	public MUIyAnchor anchory;
	public object resolution;
	public float x;
	public float y;
	public virtual void Awake()
	{
		if (texture == null)
		{
			texture = (GUITexture)transform.GetComponent(typeof(GUITexture));
		}
		resolution = new Vector2(Screen.width, Screen.height);
		// A 960-pixel-wide screen gives 0.5, which halves the inset width. Width and height scale
		// separately, so the shape stretches when the aspect differs from 1920×1200.
		x = Screen.width / 1920f;
		y = Screen.height / 1200f;
		float width;
		width = texture.pixelInset.width * x;
		Rect pixelInset;
		pixelInset = texture.pixelInset;
		pixelInset.width = width;
		texture.pixelInset = pixelInset;
		float height;
		height = texture.pixelInset.height * y;
		pixelInset = texture.pixelInset;
		pixelInset.height = height;
		texture.pixelInset = pixelInset;
	}
	/// <summary>
	/// Position is recomputed every frame, so it follows resolution changes, while the size is set
	/// only in Awake.
	/// </summary>
	public virtual void Update()
	{

		Rect pixelInset = texture.pixelInset;
		pixelInset.x = GUIRelative.xPercentFrom(anchorx, Screen.width, xpercentage);
		texture.pixelInset = pixelInset;
		pixelInset =  texture.pixelInset;
		pixelInset.y = GUIRelative.yPercentFrom(anchory, Screen.height, ypercentage);
		texture.pixelInset = pixelInset;
	}
}
