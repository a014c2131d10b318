/*
 * Popup screen that scales from zero to full size over 0.3 s when shown. On close it shrinks to
 * 0.01 over 0.1 s, then RemoveFromView runs. Clicking the mask closes it.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIPopBase : UIBase 
{

	public UIPopBase()
	{
		_Type = UIType.Pop;
	}

	protected override void _SetClose ()
	{
        // Killing the show tween first keeps it from competing with the shrink.
        HOTween.Kill(transform);
		TweenParms parms = new TweenParms();
		parms.OnComplete(OnTweenComplete);
		parms.Prop("localScale", new Vector3(0.01f,0.01f,1.0f));
		parms.Ease(EaseType.EaseInBack);
        HOTween.To(transform, 0.1f, parms);
	}
	
	protected void OnTweenComplete()
	{
		RemoveFromView();
	}

	protected override void _SetShow ()
	{
        HOTween.Kill(transform);
        gameObject.SetActive(true);

        transform.localScale = new Vector3(0, 0, 1);
        HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one)
                        .Ease(EaseType.EaseOutBack)
						.OnComplete(_SetShowComplete));
	}

	protected virtual void _SetShowComplete()
	{}

	protected override void _OnMaskClick ()
	{
		Close();
	}
}
