/*
 * Activates the gateway UI once, when this component starts.
 */
using UnityEngine;

public class LoginControl : MonoBehaviour {

    public UIGateway UI_Gateway;

    private void Awake() {
	}

	private void Start() {
        UI_Gateway.ActiveUI();
	}
}
