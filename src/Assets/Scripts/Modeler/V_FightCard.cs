/*
 * Holds a fight card's visual parts and offers small state switches for tinting, highlight
 * toggling, resetting the head and playing the idle animation. Each method changes only the
 * objects it touches, so callers combine them as needed.
 */
using UnityEngine;

public class V_FightCard : ViewBase
{
	public SpriteRenderer HeadTexture;
	public SpriteRenderer HeadHighLightTexture;
	public UITexture BackGoundTexture;
	public Transform BuffMc;
	public Transform[] PowerMc;
	public Transform PowerPicMc;
	public Transform PowerNum;
	public UILabel PowerNumLabel;
	public UISprite Blood;
	public Transform KuanMc;
	public Transform HeadMc;
	public Transform HeadHighLightMc;
	public UILabel NameLabel;

	public virtual void set_red ()
	{
		this.set_color (1f, 0f, 0f, 1f);
	}

	public virtual void set_white ()
	{
		this.set_color (1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Applies one RGBA tint to both the head sprite and the background texture. set_red passes
	/// (1,0,0,1), and set_white passes (1,1,1,1), which leaves the artwork's own colors unchanged.
	/// </summary>
	private void set_color (float r, float g, float b, float a)
	{
		this.HeadTexture.color = new Color (r, g, b, a);
		this.BackGoundTexture.color = new Color (r, g, b, a);
	}

	/// <summary>
	/// Hides the highlight object and sets the head's local position back to zero and its scale
	/// back to one. It leaves the tint as it is.
	/// </summary>
	public virtual void set_original ()
	{
		this.HeadHighLightMc.active = false;
		this.HeadMc.localPosition = new Vector3 (0f, 0f, 0f);
		this.HeadMc.localScale = new Vector3 (1f, 1f, 1f);
	}

	public virtual void set_highlight_on ()
	{
		this.HeadHighLightMc.active = true;
	}

	public virtual void set_highlight_off ()
	{
		this.HeadHighLightMc.active = false;
	}

	/// <summary>
	/// Plays the clip named "idle" on this object's Animation component, so a clip with that name
	/// must exist for the call to work.
	/// </summary>
	public virtual void set_to_idle ()
	{
		base.animation.Play ("idle");
	}
}
