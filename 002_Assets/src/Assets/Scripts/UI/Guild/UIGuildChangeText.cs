/*
 * A single text-input popup serves several guild actions. The action comes from
 * MyGuildManage.Instance.InputType and the title and starting text from InputData, both read on
 * every activation. Init caps the length per action, and each edit decides whether the OK toggle
 * is on. OK hands the text to SendChange, which sends a request or stores the text in
 * MyGuildManage for a later step. Level and count inputs must parse as integers.
 */
using System;
using UnityEngine;

public class UIGuildChangeText : UIPopBase
{
	public tk2dUIItem ButtonOK;

	public tk2dUIItem ButtonCancel;

	public tk2dUITextInputEx TextInput;

	public tk2dUIToggleButton ButtonToggleOk;

    public TextMesh Title;
	private int i = 0;

	private GuildInputType _inputType;

	private InputTextData _inputTextData;

    private bool first = true;

    protected override void _Awake()
    {
        ButtonOK.OnClickUIItem += OnButtonClick;
        ButtonCancel.OnClickUIItem += OnButtonClick;
        TextInput.OnTextChange += OnTextChange;
    }
	
	protected override void _OnActived()
    {
		base._OnActived();
        Init();
    }

    public void Init()
    {
        _inputType = MyGuildManage.Instance.InputType;
        // Caps are 20 for member messages, 11 for names and search, 50 for notices and 2 for
        // numeric inputs.
        switch (_inputType)
        {
            case GuildInputType.none:
                break;
            case GuildInputType.member_msg:
                TextInput.maxCharacterLength = 20;
                break;
            case GuildInputType.guild_create_name:
                TextInput.maxCharacterLength = 11;
                break;
            case GuildInputType.guild_notice:
                TextInput.maxCharacterLength = 50;
                break;
            case GuildInputType.guild_level:
                 TextInput.maxCharacterLength = 2;
                 break;
            case GuildInputType.guild_search:
                 TextInput.maxCharacterLength = 11;
                break;
            case GuildInputType.guild_create_notice:
                TextInput.maxCharacterLength = 50;
                break;
            case GuildInputType.guild_war_setting_limitlevel:
                TextInput.maxCharacterLength = 2;
                break;
            case GuildInputType.guild_war_change_max:
                TextInput.maxCharacterLength = 2;
                break;
            default:
                break;
        }

        _inputTextData = MyGuildManage.Instance.InputData;
        Title.text = _inputTextData.title;
        // Line breaks are removed from the starting text.
        TextInput.Text = _inputTextData.input.Replace("\n", string.Empty);
    }

    /// <summary>
    /// 输入框改变时的监听
    /// </summary>
    private void OnTextChange(tk2dUITextInputEx input = null)
    {
        // The toggle is on only for non-empty text that differs from the starting text and, for
        // numeric types, parses; a failed parse also shows a hint, which can happen on each edit.
        if (IntInput)
        {
            ButtonToggleOk.IsOn = !string.IsNullOrEmpty(TextInput.Text) && TextInput.Text != _inputTextData.input && isInt(TextInput.Text);
        }
        else
        {
            ButtonToggleOk.IsOn = !string.IsNullOrEmpty(TextInput.Text) && TextInput.Text != _inputTextData.input;
        }
    }

    private void OnButtonClick(tk2dUIItem item)
    {
        // OK goes on only for non-numeric types or text that parses as an integer.
        if (item == ButtonOK && (!IntInput || isInt(TextInput.Text)))
        {
            // With an empty starting text or any type other than none, the change applies at once.
            // Otherwise InputData.message must be confirmed first, and cancelling only
            // re-evaluates the toggle.
            if (string.IsNullOrEmpty(_inputTextData.input)  ||  _inputType != GuildInputType.none)
            {
                SendChange();
                Close();
            }
            else
            {
                MyUIManager.Instance.ShowMessageBox(_inputTextData.message,
                    UIMessageBoxType.OkCancel,
                    (type) =>
                    {
                        if (type == UIMessageBoxConfirmType.OK)
                        {
                            SendChange();
                        }
                        else
                        {
                            OnTextChange();
                        }
                    });
            }
        }
        else if (item == ButtonCancel)
        {
	        Close();
        }
    }

    // 输入的是数字（等级、人数）
    private bool IntInput
    {
        // Types whose text is a number: guild level, war defender limit and war level limit.
        get { return _inputType == GuildInputType.guild_level || _inputType == GuildInputType.guild_war_change_max || _inputType == GuildInputType.guild_war_setting_limitlevel; }
    }

	private bool isInt(string str)
	{
		int result;
		// Surrounding whitespace is trimmed before parsing.
		if(int.TryParse(str.Trim(),out result))
        {
            return true;
        }
		else
        {        
            MyUIManager.Instance.UI_TextTint.Show(MyLanguageManager.Instance.GetSysText("guild_changeText_isint"));
            return false;       
        }
	}

    private void SendChange()
    {
        switch (_inputType)
        {
            case GuildInputType.none:
                break;
            case GuildInputType.member_msg:
                MyNetManager.Instance.guildController.changePlayerMsg(TextInput.Text);
                break;
            case GuildInputType.guild_create_name:
                // Creation name, creation notice and search text are only stored on MyGuildManage;
                // the other types call the guild or guild war controller.
                MyGuildManage.Instance.CreateGuildData.guildname = TextInput.Text;
                break;
            case GuildInputType.guild_create_notice:
                MyGuildManage.Instance.CreateGuildData.guildnotice = TextInput.Text;
                break;
            case GuildInputType.guild_notice:
                MyNetManager.Instance.guildController.changeNotice(TextInput.Text);
                break;
            case GuildInputType.guild_level:
                 // int.Parse is reached only after OnButtonClick has checked the text with isInt.
                 MyNetManager.Instance.guildController.changeLevelLimit(int.Parse(TextInput.Text));
                 break;
            case GuildInputType.guild_search:
                MyGuildManage.Instance.SearchText = TextInput.Text;
                break;
            case GuildInputType.guild_war_change_max:
                 MyNetManager.Instance.guildwarcontroller.SetDefenderLimit(MyGuildWarManage.Instance.Defend_id,int.Parse(TextInput.Text));
                 break;
            case GuildInputType.guild_war_setting_limitlevel:
                MyNetManager.Instance.guildwarcontroller.SetDefendLevelLimit(MyGuildWarManage.Instance.Defend_type,int.Parse(TextInput.Text));
                break;
            default:
                break;
        }
        // The popup closes after every change, whatever the type.
        Close();
    }
}
