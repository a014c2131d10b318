/*
 * Login and registration popup for the account server. It appears when the gateway raises
 * OnGatewayInit, which also hides the gateway, and it prefills its fields from SaveConfig. The
 * panel switches between login mode and registration mode by toggling its four buttons and its
 * title label. Both actions post a form with WWW from a coroutine, show a connecting tint while
 * waiting, and parse the JSON reply with LitJson. A successful login stores the account, timestamp
 * and sign in UserInfo, closes the popup, notifies UIGateway and shows the gateway again.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class UILogin : UIPopBase {
	public UIGateway Gateway;
	public tk2dUIItem ButtonLogin;
	public tk2dUIItem ButtonRegister;
	public tk2dUIItem ButtonCancel;
	public tk2dUIItem ButtonOk;
	public tk2dUITextInputEx InputUser;
	public tk2dUITextInputEx InputPass;
    public TextMesh label;

    public int type;

    protected override void _Awake()
    {
		Gateway.OnGatewayInit += OnGatewayInit;
		
        ButtonLogin.OnClick += OnLoginClick;
        ButtonRegister.OnClick += OnRegisterClick;
		ButtonOk.OnClick += OnOkClick;
		ButtonCancel.OnClick += OnCancelClick;
		
		// Starts hidden until the gateway finishes initialising.
		RemoveFromView();
	}
	
    protected override void _Start()
    {
        base._Start();
		string account = string.Empty;
        SaveConfig.Get("accId", ref account);
        if(account != null)
            InputUser.Text = account;
		
		string password = string.Empty;
        SaveConfig.Get("accPass", ref password);
        if(password != null)
            InputPass.Text = password;
	}
	
    protected override void _SetShow()
    {
		// Kills any running tween on this transform so a close still in progress does not compete
		// with the show animation.
		HOTween.Kill(transform);
		gameObject.SetActive(true);
        // Starts 600 units below centre and rises to y 0 with an overshooting ease; the scale
        // tween runs alongside it after a 0.1 s delay.
        transform.localPosition = new Vector3(0f, -600, transform.localPosition.z);
        HOTween.To(transform, 0.3f, "localScale", new Vector3(1f, 1f, 1f), false, EaseType.EaseOutBack, 0.1f);
		HOTween.To(transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, transform.localPosition.z)).Ease(EaseType.EaseOutBack).OnComplete(_SetShowComplete));
		if (GetMask() != null) GetMask().gameObject.SetActive(true);
	}
	
    protected override void _SetClose()
    {
		HOTween.Kill(transform);
		TweenParms parms = new TweenParms();
		parms.OnComplete(OnTweenComplete);
		parms.Prop("localPosition", new Vector3(0f, -600f, transform.localPosition.z));
		parms.Ease(EaseType.EaseInBack);
        // Closing takes 0.1 s down to y -600, then calls OnTweenComplete.
        HOTween.To(transform, 0.1f, parms);
		if (GetMask() != null) GetMask().gameObject.SetActive(false);
	}

    /// <summary>
    /// Left empty, so a mask click does nothing while this popup is open.
    /// </summary>
    protected override void _OnMaskClick()
    {
    }
	
	private void OnLoginClick() {
        // Only the user name is required; an empty password is still posted.
        if (string.IsNullOrEmpty(InputUser.Text))
            return;
		
		StartCoroutine(POSTLogin());
    }
	
	private void OnRegisterClick() {
        label.text = "用户注册";
        InputUser.Text = string.Empty;
        InputPass.Text = string.Empty;

        ButtonLogin.gameObject.SetActive(false);
        ButtonRegister.gameObject.SetActive(false);
        ButtonCancel.gameObject.SetActive(true);
        ButtonOk.gameObject.SetActive(true);
	}
	private void OnCancelClick() {
        // Both inputs are cleared, so the saved credentials are not restored when the panel
        // returns to login mode.
        InputUser.Text = string.Empty;
        InputPass.Text = string.Empty;

        ReturnLogin();
	}
	
    private void ReturnLogin() {
        label.text = "用户登陆";

        ButtonLogin.gameObject.SetActive(true);
        ButtonRegister.gameObject.SetActive(true);
        ButtonCancel.gameObject.SetActive(false);
        ButtonOk.gameObject.SetActive(false);
    }
	
	private void OnOkClick() {
		StartCoroutine(POSTRegister());
	}
	
	private IEnumerator POSTLogin() 
    {  
        WWWForm form = new WWWForm();
        form.AddField("user", InputUser.Text);
        form.AddField("pass", InputPass.Text);

        var getData = new WWW(URL.ACCOUNT_URL + "login", form);
        mySingleton<MyUIManager>.Instance.UI_TopTint.Message(mySingleton<MyLanguageManager>.Instance.GetSysText("system_connecting"));
        yield return getData;
        mySingleton<MyUIManager>.Instance.UI_TopTint.Close();

        // Handle the result (show a login failed text, etc..) 
        if (getData.error != null) {
            Debug.Log(getData.error);  
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(getData.error);
        } else {
            Debug.Log(getData.text);

            LoginData data = LitJson.JsonMapper.ToObject<LoginData>(getData.text);
            // Only result 1 counts as success; any other value shows the failure text.
            if (data.result == 1) {
                // Cache
                SaveConfig.Set("accId", InputUser.Text);
                SaveConfig.Set("accPass", InputPass.Text);
                SaveConfig.Save();
                mySingleton<UserInfo>.Instance.accid = data.acc;
                mySingleton<UserInfo>.Instance.timestamp = data.t;
                mySingleton<UserInfo>.Instance.safecode = data.sign;
                Close();
                // The popup is closed first, then the gateway is notified and re-shown.
                UIGateway.Instance.OnAccountLogin();

                Gateway.gameObject.SetActive(true);
            } else {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show("账号密码不正确");
            }
        }
    }

    private IEnumerator POSTRegister() 
    {
        WWWForm form = new WWWForm();
        form.AddField("user", InputUser.Text);
        // The mail field is always sent empty.
        form.AddField("mail", string.Empty);
        form.AddField("pass", InputPass.Text);

        var getData = new WWW(URL.ACCOUNT_URL + "register", form);
        mySingleton<MyUIManager>.Instance.UI_TopTint.Message(mySingleton<MyLanguageManager>.Instance.GetSysText("system_connecting"));
        yield return getData;
        mySingleton<MyUIManager>.Instance.UI_TopTint.Close();

        // Handle the result (show a login failed text, etc..) 
        if (getData.error != null) {
            Debug.Log(getData.error);  
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(getData.error);
        } else {
            Debug.Log(getData.text);
            RegisterData data = LitJson.JsonMapper.ToObject<RegisterData>(getData.text);
            if (data.result == 1) {
                // Hands the new account from the reply to the gateway; confirming the message box
                // returns the panel to login mode.
                Gateway.Account = data.acc;
                mySingleton<MyUIManager>.Instance.ShowMessageBox("注册成功", UIMessageBoxType.SingleOK, delegate(UIMessageBoxConfirmType type) {
                    ReturnLogin();
                }, 0f);
            } else {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show("账号已存在");
            }
        }
    }
	
    private void OnGatewayInit() {
        Show();
        Gateway.gameObject.SetActive(false);
    }
}

/// <summary>
/// LitJson fills these public fields by name, so the field names must match the keys in the
/// register reply.
/// </summary>
public class RegisterData {
    public int result;
    public string acc;
}

/// <summary>
/// Shape of the login reply: result 1 means success, and acc, t and sign are copied into UserInfo.
/// </summary>
public class LoginData {
    public int result;
    public string acc;
    public string t;
    public string sign;
}
