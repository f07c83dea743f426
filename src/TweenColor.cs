using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens the color of the UI Graphic (Image, Text ...) or else the SpriteRenderer on this object.
/// </summary>
public class TweenColor : EgoTweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	private Graphic graphic;
	private SpriteRenderer spriteRenderer;

	public Color value
	{
		get
		{
			Cache();
			if(graphic != null)
			{
				return graphic.color;
			}
			return spriteRenderer != null ? spriteRenderer.color : Color.white;
		}
		set
		{
			Cache();
			if(graphic != null)
			{
				graphic.color = value;
			}
			else if(spriteRenderer != null)
			{
				spriteRenderer.color = value;
			}
		}
	}

	private void Cache()
	{
		if(graphic == null && spriteRenderer == null)
		{
			graphic = GetComponent<Graphic>();
			spriteRenderer = GetComponent<SpriteRenderer>();
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Color.Lerp(from, to, factor);
	}
}
