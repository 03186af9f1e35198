/*
 * Animates a GUIText and then destroys its game object, in one of two modes picked by calling
 * StartMoving or SizeUp after Start has stored the transform. Moving drifts the text upward while
 * fading it out over duration seconds. Sizing grows the font until it passes a share of the screen
 * width, then shrinks and fades it. Until a mode is set, Update does nothing.
 */
using System;

[System.Serializable]
public class GuiTextScript : UnityEngine.MonoBehaviour
{
	public float scroll;

	public float duration;

	public float alpha;

	private int Mode;

	private float Size;

	private bool SizeTurned;

	private UnityEngine.Transform _transform;

	public GuiTextScript()
	{
		this.scroll = 0.05f;
		this.duration = 1.5f;
		this.Size = 39f;
	}

	public virtual void Start()
	{
		this.alpha = 1f;
		this._transform = base.transform;
	}

	public virtual void StartMoving()
	{
		this.Mode = 1;
	}

	public virtual void SizeUp()
	{
		this.Mode = 2;
	}

	public virtual void Update()
	{
		// A Mode of 0 leaves the text idle until StartMoving or SizeUp sets it.
		if (this.Mode == 0) return;
		if (this.Mode == 1)
		{
			if (!(alpha <= 0))
			{
				float y = _transform.position.y + scroll * UnityEngine.Time.deltaTime;
				UnityEngine.Vector3 p = _transform.position;
				p.y = y;
				_transform.position = p;
				// At the default duration of 1.5, alpha falls from 1 to 0 in 1.5 seconds.
				alpha -= UnityEngine.Time.deltaTime / duration;
				UnityEngine.Color c = this.GetComponent<UnityEngine.GUIText>().material.color;
				c.a = alpha;
				this.GetComponent<UnityEngine.GUIText>().material.color = c;
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		if (this.Mode == 2)
		{
			if (!SizeTurned)
			{
				Size += (UnityEngine.Time.deltaTime * 40f);
				this.GetComponent<UnityEngine.GUIText>().fontSize = (int)Size;
				// Growth stops once Size exceeds 5% of screen width; on a 1000-pixel screen that
				// is past 50.
				if (!(Size <= (UnityEngine.Screen.width * 0.05f)))
				{
					SizeTurned = true;
				}

			}
			if (SizeTurned)
			{
				// Shrinking continues down to 2% of screen width, then the object is destroyed.
				if (Size >= (UnityEngine.Screen.width * 0.02f))
				{
					Size -= (UnityEngine.Time.deltaTime * 50f);
					this.GetComponent<UnityEngine.GUIText>().fontSize = (int)Size;
					alpha -= (UnityEngine.Time.deltaTime * 3f);
					UnityEngine.Color c = this.GetComponent<UnityEngine.GUIText>().material.color;
					c.a = alpha;
					this.GetComponent<UnityEngine.GUIText>().material.color = c;
				}
				else
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}

			}
		}
	}

	public virtual void Main()
	{
	}
}
