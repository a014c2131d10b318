/*
 * Registers this mask with MyUIManager on Awake, fills in a missing tk2dUIItem or BoxCollider from
 * its own GameObject, then starts inactive; OnDestroy unregisters it by Index.
 */
using System;
using UnityEngine;

public class UILayerMask : MonoBehaviour {

    private const float DefaultMaskZAxis =  - 99f;
    private const float OffsetZ = 1f;

    public UILayerIndex Index;
    public tk2dUIItem UIItem;
    public BoxCollider Collider;

	void Awake() {
        mySingleton<MyUIManager>.Instance.RegisterLayerMask(this);

        if (this.UIItem == null) {
		    UIItem = GetComponent<tk2dUIItem>();
        }
        if (this.Collider == null) {
		    Collider = GetComponent<BoxCollider>();
        }

        if (Index != UILayerIndex.None) {
			Vector3 pos = transform.localPosition;
			pos.z = DefaultMaskZAxis;
			transform.localPosition = pos;

			pos = Collider.center;
			// Offsets the -99 local z so the collider sits at Index + 1 relative to the parent;
			// for Index 2, center z is 2 + 1 + 99 = 102.
			pos.z = (int)Index + OffsetZ - DefaultMaskZAxis;
			Collider.center = pos;
		}
        gameObject.SetActive(false); 
    }

	void OnDestroy () {
	    mySingleton<MyUIManager>.Instance.UnregisterLayerMask(Index);
	}
}
