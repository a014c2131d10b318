/*
 * Toggles a slide-out row of extra buttons. ButtonOff opens it, ButtonOn closes it, and any layer
 * change signalled by UI_Control also closes it. Opening slides Layout in and asks the network for
 * the daily login state. It also restarts a short delayed pass that lines up the active children
 * of Container and resizes the layout bounds.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
using System.Collections.Generic;
using proto;

public class UIExtraGroupButton : MonoBehaviour {
	public tk2dUIItem ButtonOff;
	public tk2dUIItem ButtonOn;
    public Transform Container;
    public tk2dUILayout Layout;
	
	public Vector3 FirstButtonPosition;
	
	private Vector3 _position;
	private Vector3 _position2;
	
	public bool IsShow {
		get;
		private set;
	}
	
	private void Awake () {
        ButtonOff.OnClick += Open;
		ButtonOn.OnClick += Close;
        // Open and Close change only the x of this stored position; y and z stay as captured here.
        _position = Layout.transform.localPosition;

        mySingleton<MyUIManager>.Instance.UI_Control.LayerChangeSignal.Connect(LayerChangeHandler);

		CheckButtonEnabled();
	}

    void OnDestroy() {
        mySingleton<MyUIManager>.Instance.UI_Control.LayerChangeSignal.Disconnect(LayerChangeHandler);
    }

    void LayerChangeHandler(UILayer layer) {
        if (IsShow) Close();
    }
	
    void CheckButtonEnabled () {
		// Starting the coroutine by name lets StopCoroutine cancel a pending pass, so a burst of
		// calls from child buttons collapses into one.
		StopCoroutine("StartCheckButtonEnabled");
		StartCoroutine("StartCheckButtonEnabled");
	}
	
	IEnumerator StartCheckButtonEnabled() {
		yield return new WaitForSeconds (0.1f);
		if(IsShow) {
		    _position2 = FirstButtonPosition;
            int i = 0, count = Container.childCount;
            while (i < count) {
                Transform child = Container.GetChild(i);
                if (child.gameObject.activeInHierarchy) {
                    child.localPosition = _position2;
                    _position2.x += 100f;
                }
                ++i;
            }

            Vector3 pos = Layout.transform.position;

            Vector3 bMax = Layout.transform.position;
            // Right edge of the last button plus 20. With three active children starting at x 0,
            // _position2.x ends at 300, giving 300 - 100 + 120 = 320.
            bMax.x += _position2.x - 100f + 120f;
            bMax.y += 100f;

            Layout.SetBounds(Layout.transform.position, bMax);
            // Restores the world position in case SetBounds moved the layout.
            Layout.transform.position = pos;
		}
	}
	
	private void Close() {
		ButtonOff.gameObject.SetActive(true);
		ButtonOn.gameObject.SetActive(false);
		IsShow = false;
		_position.x = -700;
        HOTween.To(Layout.transform, 0.5f, new TweenParms().Prop("localPosition", _position).Ease(EaseType.EaseInOutQuint)
			.OnComplete(()=>{
                Layout.gameObject.SetActive(false);
			}));
		HOTween.To(ButtonOff.transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(0,0,0)));
	}
	
	private void Open() {
		ButtonOff.gameObject.SetActive(false);
		ButtonOn.gameObject.SetActive(true);
		HOTween.To(ButtonOff.transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(-60,0,0)));
		IsShow = true;
		_position.x = -40;
        // Activated before the layout pass so the children report activeInHierarchy.
        Layout.gameObject.SetActive(true);

	    CheckButtonEnabled();

        HOTween.To(Layout.transform, 0.5f, new TweenParms().Prop("localPosition", _position).Ease(EaseType.EaseOutQuint));

	    mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginState();
	}
}
