/*
 * Shows a two-button popup that follows a target transform and reports the choice, together with
 * caller-supplied data, through a callback. SetFocus stores the target, callback and data, then
 * shows the menu and positions it at once. After that, LateUpdate keeps it at the target's
 * position plus Offset. Action and Cancel both invoke the same callback, with ok or canceled.
 */
using UnityEngine;

public class UIHeroes_EquipMenu : MonoBehaviour 
{
    public enum CallbackAction
    {
        canceled,
        ok
    }
    public tk2dUIItem UIItem_Action;
    public tk2dUIItem UIItem_Cancel;
    public Vector3 Offset;
    
    System.Action<CallbackAction, object> _callback;
    Transform _focus;
    bool _isShow;
    object _userdata;
    void Awake()
    {
        UIItem_Action.OnClick += OnItemClick;
        UIItem_Cancel.OnClick += OnCancelClick;
    }
    
    void OnCancelClick()
    {
        Callback(CallbackAction.canceled);
    }
    
    void OnItemClick()
    {
        Callback(CallbackAction.ok);
    }
    
    void Callback(CallbackAction action)
    {
        if (_callback != null)
        {
            _callback(action, _userdata);
        }
    }
    
    void LateUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (_focus != null)
            {
                transform.position = _focus.position + Offset;
            }
        }else
        {
            Hide();
            Callback(CallbackAction.canceled);
        }    
    }
    
    public object UserData
    {
        get { return _userdata; }
    }

    public Transform Focus
    {
        get { return _focus; }
    }
    
    public void SetFocus(Transform target, System.Action<CallbackAction, object> callback,object userdata)
    {
        _userdata = userdata;
        _focus = target;
        _callback = callback;
        Show();
        LateUpdate();
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
        _isShow = true;
    }
    
    public void Hide()
    {
        gameObject.SetActive(false);
        _isShow = false;
    }
    
    public bool IsShow
    {
        get { return _isShow; }
    }
}
