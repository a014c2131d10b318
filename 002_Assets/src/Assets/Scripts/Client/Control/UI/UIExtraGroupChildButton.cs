/*
 * Asks the parent group to redo its button layout whenever this button is enabled or disabled; a
 * receiver is not required.
 */
using Holoville.HOTween;
using UnityEngine;
using Vectrosity;

public class UIExtraGroupChildButton : MonoBehaviour {
    private void OnEnable () {
        gameObject.SendMessageUpwards("CheckButtonEnabled", SendMessageOptions.DontRequireReceiver);
    }

    private void OnDisable () {
        gameObject.SendMessageUpwards("CheckButtonEnabled", SendMessageOptions.DontRequireReceiver);
    }
}
