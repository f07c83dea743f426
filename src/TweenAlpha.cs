using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens the alpha of the CanvasGroup on this object, or else of its UI Graphic, or else of its
/// SpriteRenderer.
/// </summary>
public class TweenAlpha : EgoTweener
{
	public float from = 1f;
	public float to = 1f;

	private CanvasGroup canvasGroup;
	private Graphic graphic;
	private SpriteRenderer spriteRenderer;

	public float value
	{
		get
		{
			Cache();
			if(canvasGroup != null)
			{
				return canvasGroup.alpha;
			}
			if(graphic != null)
			{
				return graphic.color.a;
			}
			return spriteRenderer != null ? spriteRenderer.color.a : 1f;
		}
		set
		{
			Cache();
			if(canvasGroup != null)
			{
				canvasGroup.alpha = value;
			}
			else if(graphic != null)
			{
				Color color = graphic.color;
				color.a = value;
				graphic.color = color;
			}
			else if(spriteRenderer != null)
			{
				Color color = spriteRenderer.color;
				color.a = value;
				spriteRenderer.color = color;
			}
		}
	}

	private void Cache()
	{
		if(canvasGroup == null && graphic == null && spriteRenderer == null)
		{
			canvasGroup = GetComponent<CanvasGroup>();
			graphic = GetComponent<Graphic>();
			spriteRenderer = GetComponent<SpriteRenderer>();
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Fades go from its current alpha to alpha over duration.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if(duration <= 0f)
		{
			comp.FinishAtOnce();
		}
		return comp;
	}
}
