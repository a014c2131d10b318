/*
 * A 2D Toolkit text field. A click on selectionBtn selects it and subscribes to per-frame input
 * updates, which read Input.inputString. Outside the Windows and OSX editors it also opens a
 * TouchScreenKeyboard and polls it in a coroutine. A press elsewhere or the keyboard closing
 * deselects the field. Every change goes through the Text setter, which truncates, masks and trims
 * the shown string to fit the field, places the cursor, and leaves listeners to be told through
 * OnTextChange and SendMessage. The flag listenForKeyboardText keeps the input subscription from
 * being added or removed twice.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/tk2dUITextInputEx")]
[ExecuteInEditMode]
public class tk2dUITextInputEx : MonoBehaviour
{
	public tk2dUIItem selectionBtn;
	public TextMesh inputLabel;
	public TextMesh emptyDisplayLabel;
	public GameObject unSelectedStateGO;
	public GameObject selectedStateGO;
	public GameObject cursor;
	public string emptyDisplayText;
	public bool isPasswordField;

	/// <summary>
	/// Compared against twice the label renderer's bounds extent in x, its world-space width;
	/// LayoutReshaped grows or shrinks it.
	/// </summary>
	public float fieldLength = 1;

	public int maxCharacterLength = 30;

	private string text = "";

	public string passwordChar = "*";

	[HideInInspector]
	[SerializeField]
	private tk2dUILayout layoutItem;

	private bool isSelected;

	/// <summary>
	/// Used with wasOnAnyPressEventAttached so OnEnable re-attaches AnyPress only after Start has
	/// run and OnDisable has detached it, which avoids a double subscription on the first enable.
	/// </summary>
	private bool wasStartedCalled;

	private bool wasOnAnyPressEventAttached;

	private TouchScreenKeyboard keyboard;

	private bool listenForKeyboardText;

	private bool isDisplayTextShown;

	public System.Action<tk2dUITextInputEx> OnTextChange;

	public string SendMessageOnTextChangeMethodName = string.Empty;

	public tk2dUILayout LayoutItem
	{
		get
		{
			return layoutItem;
		}
		set
		{
			if (layoutItem != value)
			{
				if (layoutItem != null)
				{
					layoutItem.OnReshape -= LayoutReshaped;
				}
				layoutItem = value;
				if (layoutItem != null)
				{
					layoutItem.OnReshape += LayoutReshaped;
				}
			}
		}
	}

	public GameObject SendMessageTarget
	{
		get
		{
			if (selectionBtn != null)
			{
				return selectionBtn.sendMessageTarget;
			}
			return null;
		}
		set
		{
			if (selectionBtn != null && selectionBtn.sendMessageTarget != value)
			{
				selectionBtn.sendMessageTarget = value;
			}
		}
	}

	public bool IsFocus
	{
		get
		{
			return isSelected;
		}
	}

	public string Text
	{
		get
		{
			return text;
		}
		set
		{
			if (text != value)
			{
				text = value;
				// Example: with maxCharacterLength 30, a 35-character value keeps its first 30
				// characters.
				if (text.Length > maxCharacterLength)
				{
					text = text.Substring(0, maxCharacterLength);
				}
				// Only the label is trimmed to fit; the stored text keeps every character.
				FormatTextForDisplay(text);
				if (isSelected)
				{
					SetCursorPosition();
				}
			}
		}
	}

	private void Awake()
	{
		SetState();
		ShowDisplayText();
	}
	
	private void Start()
	{
		wasStartedCalled = true;
		if (tk2dUIManager.Instance__NoCreate != null)
		{
			tk2dUIManager.Instance.OnAnyPress += AnyPress;
		}
		wasOnAnyPressEventAttached = true;
	}

	private void OnEnable()
	{
		if (wasStartedCalled && !wasOnAnyPressEventAttached && tk2dUIManager.Instance__NoCreate != null)
		{
			tk2dUIManager.Instance.OnAnyPress += AnyPress;
		}
		if (layoutItem != null)
		{
			layoutItem.OnReshape += LayoutReshaped;
		}
		selectionBtn.OnClick += InputSelected;
	}

	private void OnDisable()
	{
		if (tk2dUIManager.Instance__NoCreate != null)
		{
			tk2dUIManager.Instance.OnAnyPress -= AnyPress;
			if (listenForKeyboardText)
			{
				tk2dUIManager.Instance.OnInputUpdate -= ListenForKeyboardTextUpdate;
			}
		}
		wasOnAnyPressEventAttached = false;
		selectionBtn.OnClick -= InputSelected;
		listenForKeyboardText = false;
		if (layoutItem != null)
		{
			layoutItem.OnReshape -= LayoutReshaped;
		}
	}

	public void SetFocus()
	{
		SetFocus(true);
	}

	public void SetFocus(bool focus)
	{
		if (!IsFocus && focus)
		{
			InputSelected();
		}
		else if (IsFocus && !focus)
		{
			InputDeselected();
		}
	}

	private void FormatTextForDisplay(string modifiedText)
	{
		if (isPasswordField)
		{
			int length = modifiedText.Length;
			// Masks with the first character of passwordChar, or '*' when it is empty; the length
			// is kept.
			char replaceChar = passwordChar.Length <= 0 ? '*' : passwordChar[0];
			modifiedText = "";
			modifiedText = modifiedText.PadRight(length, replaceChar);
		}
		inputLabel.text = modifiedText;
		// Drops leading characters one at a time until the rendered width fits, so the end of the
		// text, where typing happens, stays visible.
		while (inputLabel.GetComponent<Renderer>().bounds.extents.x * 2f > fieldLength)
		{
			modifiedText = modifiedText.Substring(1, modifiedText.Length - 1);
			inputLabel.text = modifiedText;
		}
		// The empty-field text returns only when nothing is shown and the field is not listening
		// for input.
		if (modifiedText.Length == 0 && !listenForKeyboardText)
		{
			ShowDisplayText();
		}
		else
		{
			HideDisplayText();
		}
	}

	private void ListenForKeyboardTextUpdate()
	{
		bool changed = false;
		string newText = text;
		string inputString = Input.inputString;
		// All characters typed this frame are applied before one Text assignment and one
		// notification.
		foreach (char c in inputString)
		{
			// Backspace removes the last character and is ignored on an empty string.
			if (c == "\b"[0])
			{
				if (newText.Length == 0)
				{
					continue;
				}
				newText = newText.Substring(0, newText.Length - 1);
				changed = true;
			}
			else
			{
				// Line breaks, tab and escape are skipped, so the field stays single-line.
				if (c == "\n"[0] || c == "\r"[0])
				{
					continue;
				}
				if (c == '\t' || c == '\u001b')
				{
					continue;
				}
				newText += c;
				changed = true;
			}
		}
		if (!changed)
		{
			return;
		}
		Text = newText;
		if (OnTextChange != null)
		{
			OnTextChange(this);
		}
		if (SendMessageTarget != null && SendMessageOnTextChangeMethodName.Length > 0)
		{
			// RequireReceiver makes Unity log an error when the target has no such method.
			SendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}

	private void InputSelected()
	{
		if (text.Length == 0)
		{
			HideDisplayText();
		}
		isSelected = true;
		// The flag guards against subscribing twice when the field is selected again.
		if (!listenForKeyboardText)
		{
			tk2dUIManager.Instance.OnInputUpdate += ListenForKeyboardTextUpdate;
		}
		listenForKeyboardText = true;
		SetState();
		SetCursorPosition();
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			TouchScreenKeyboard.hideInput = false;
			// The arguments turn off autocorrection, multiline, secure and alert modes.
			keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false, false, false);
			StartCoroutine(TouchScreenKeyboardLoop());
		}
	}

	private IEnumerator TouchScreenKeyboardLoop()
	{
		// Polls once per frame; InputDeselected nulls keyboard, which ends this loop at the next
		// check.
		while (keyboard != null && !keyboard.done && keyboard.active)
		{
			SetKeyboardText();
			yield return null;
		}
		if (keyboard != null)
		{
			// Reads the final text once more after the keyboard closes, then deselects if the
			// field is still selected.
			SetKeyboardText();
		}
		if (isSelected)
		{
			InputDeselected();
		}
	}

	// the on-screen keyboard's text, told to the listeners when it changed
	private void SetKeyboardText()
	{
		string old = text;
		Text = keyboard.text;
		// Compared after the setter has run, so a value truncated to the old text raises no event.
		if (text == old)
		{
			return;
		}
		if (OnTextChange != null)
		{
			OnTextChange(this);
		}
		if (SendMessageTarget != null && SendMessageOnTextChangeMethodName.Length > 0)
		{
			SendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}

	private void InputDeselected()
	{
		if (text.Length == 0)
		{
			ShowDisplayText();
		}
		isSelected = false;
		if (listenForKeyboardText)
		{
			tk2dUIManager.Instance.OnInputUpdate -= ListenForKeyboardTextUpdate;
		}
		listenForKeyboardText = false;
		SetState();
		// Closes a keyboard that is still open when the deselect came from a press elsewhere.
		if (keyboard != null && !keyboard.done)
		{
			keyboard.active = false;
		}
		keyboard = null;
	}

	private void AnyPress()
	{
		// A press on the field's own button keeps it selected.
		if (isSelected && tk2dUIManager.Instance.PressedUIItem != selectionBtn)
		{
			InputDeselected();
		}
	}

	private void SetState()
	{
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(unSelectedStateGO, !isSelected);
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(selectedStateGO, isSelected);
		tk2dUIBaseItemControl.ChangeGameObjectActiveState(cursor, isSelected);
	}

	private void SetCursorPosition()
	{
		float direction = 1f;
		float offset = 0.002f;
		if (inputLabel.anchor == TextAnchor.LowerLeft || inputLabel.anchor == TextAnchor.MiddleLeft || inputLabel.anchor == TextAnchor.UpperLeft)
		{
			direction = 2f;
		}
		else if (inputLabel.anchor == TextAnchor.LowerRight || inputLabel.anchor == TextAnchor.MiddleRight || inputLabel.anchor == TextAnchor.UpperRight)
		{
			direction = -2f;
			offset = 0.012f;
		}
		// For left anchors the label's x is its left edge, so twice the extent reaches the right
		// edge: extent 0.5 gives x + (0.5 + 0.002) * 2 = x + 1.004. Centred text moves one extent
		// to the right; right anchors move twice the extent plus 0.012 to the left.
		cursor.transform.localPosition = new Vector3(inputLabel.transform.localPosition.x + (inputLabel.GetComponent<Renderer>().bounds.extents.x + offset) * direction, cursor.transform.localPosition.y, cursor.transform.localPosition.z);
	}

	private void ShowDisplayText()
	{
		// isDisplayTextShown makes Show and Hide act only on a real change; Awake's first call
		// shows the empty-field text because the flag starts false.
		if (!isDisplayTextShown)
		{
			isDisplayTextShown = true;
			if (emptyDisplayLabel != null)
			{
				emptyDisplayLabel.text = emptyDisplayText;
				tk2dUIBaseItemControl.ChangeGameObjectActiveState(emptyDisplayLabel.gameObject, true);
			}
			tk2dUIBaseItemControl.ChangeGameObjectActiveState(inputLabel.gameObject, false);
		}
	}

	private void HideDisplayText()
	{
		if (isDisplayTextShown)
		{
			isDisplayTextShown = false;
			if (emptyDisplayLabel != null)
			{
				tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(emptyDisplayLabel.gameObject, false);
			}
			tk2dUIBaseItemControl.ChangeGameObjectActiveState(inputLabel.gameObject, true);
		}
	}

	private void LayoutReshaped(Vector3 dMin, Vector3 dMax)
	{
		// Adds the change in width: dMin.x = -0.1 and dMax.x = 0.2 widen the field by 0.3.
		fieldLength += dMax.x - dMin.x;
		string previousText = text;
		// Clearing the field first lets the Text setter's equality check pass, so the same text is
		// fitted again to the new width.
		this.text = "";
		Text = previousText;
	}
}
