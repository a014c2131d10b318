/*
 * Sub-view that slides between two local positions with HOTween. Showing activates the object and
 * tweens it to ShowPosition. Hiding tweens it to HidePosition and deactivates the object when that
 * tween completes. Reset moves it there with no animation.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIMovingSubBase : UISubBase 
{
	public Vector3 ShowPosition;
	public Vector3 HidePosition;
	public float ShowDuration;
	public float HideDuration;
	public EaseType ShowEaseType;
	public EaseType HideEaseType;

	protected override void _SetShow ()
	{
		ActiveUI();
		base._SetShow ();
        // Killing earlier tweens on the transform first stops a half-finished hide from
        // deactivating the object during a show.
        HOTween.Kill(transform);
		
		gameObject.SetActive(true);
		HOTween.To(transform, ShowDuration, new TweenParms().Prop("localPosition", ShowPosition)
                                                    .Ease(ShowEaseType)
                                                    .OnComplete(_SetShowComplete));
	}

	protected virtual void _SetShowComplete()
	{
		
	}

	protected override void _SetHide ()
	{
		DeactiveUI();
		base._SetHide ();
        HOTween.Kill(transform);
        HOTween.To(transform, HideDuration, new TweenParms().Prop("localPosition", HidePosition)
                                                    .Ease(HideEaseType)
                                                    .OnComplete(DisableUI));
	}

	private void DisableUI()
	{
		gameObject.SetActive(false);
	}

	protected override void _SetReset ()
	{
		base._SetReset ();
		// Reset skips tweening, so the view is placed at HidePosition and switched off at once.
		transform.localPosition = HidePosition;
		gameObject.SetActive(false);
	}
}
