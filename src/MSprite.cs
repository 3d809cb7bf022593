using UnityEngine;

/// <summary>
/// A sprite of the 2-D kit: alpha over its SpriteRenderer, scale and position over its transform,
/// width and height from the renderer's bounds (so they include the scale).
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class MSprite : MonoBehaviour
{
	SpriteRenderer spriteRenderer { get { return GetComponent<SpriteRenderer>(); } }

	public float alpha
	{
		get { return spriteRenderer.color.a; }
		set
		{
			Color c = spriteRenderer.color;
			c.a = value;
			spriteRenderer.color = c;
		}
	}

	public float scaleX
	{
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
	}

	public float scaleY
	{
		get { return transform.localScale.y; }
		set { transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z); }
	}

	public float x
	{
		get { return transform.position.x; }
		set { transform.position = new Vector3(value, transform.position.y, transform.position.z); }
	}

	public float y
	{
		get { return transform.position.y; }
		set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
	}

	public float width
	{
		get { return spriteRenderer.bounds.size.x; }
	}

	public float height
	{
		get { return spriteRenderer.bounds.size.y; }
	}
}
