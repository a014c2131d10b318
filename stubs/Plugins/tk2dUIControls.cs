// Stand-in for 2D Toolkit's UI controls: tk2dUIBaseItemControl, tk2dUIToggleButton,
// tk2dUIToggleControl, tk2dUIToggleButtonGroup, tk2dUIProgressBar, tk2dUIScrollableArea and
// tk2dUILayout. They keep their state and raise their events as tk2d does; nothing is drawn.
using System;
using UnityEngine;

public abstract class tk2dUIBaseItemControl : MonoBehaviour
{
    // The item whose clicks drive the control.
    public tk2dUIItem uiItem;

    public static void ChangeGameObjectActiveState(GameObject go, bool isActive)
    {
        go.SetActive(isActive);
    }

    public static void ChangeGameObjectActiveStateWithNullCheck(GameObject go, bool isActive)
    {
        if (go != null && go.activeSelf != isActive)
        {
            ChangeGameObjectActiveState(go, isActive);
        }
    }
}

// A button that flips between on and off when its uiItem is clicked.
public class tk2dUIToggleButton : tk2dUIBaseItemControl, IScreenItem
{
    [SerializeField]
    private bool isOn = true;

    // In a group a button is switched off only by another one being switched on.
    internal bool isInToggleGroup;

    public event Action<tk2dUIToggleButton> OnToggle;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn != value)
            {
                isOn = value;
                if (OnToggle != null)
                {
                    OnToggle(this);
                }
            }
        }
    }

    public string ScreenText
    {
        get { return isOn ? "toggle:on" : "toggle:off"; }
    }

    private void OnEnable()
    {
        if (uiItem != null)
        {
            uiItem.OnClick += ButtonClick;
        }
    }

    private void OnDisable()
    {
        if (uiItem != null)
        {
            uiItem.OnClick -= ButtonClick;
        }
    }

    private void ButtonClick()
    {
        if (!isOn || !isInToggleGroup)
        {
            IsOn = !isOn;
        }
    }
}

// A toggle button with a caption (a check box).
public class tk2dUIToggleControl : tk2dUIToggleButton
{
}

// Tabs: exactly one of its toggle buttons is on.
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    [SerializeField]
    private tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];

    [SerializeField]
    private int selectedIndex;

    private tk2dUIToggleButton selectedToggleButton;

    public event Action<tk2dUIToggleButtonGroup> OnChange;

    public tk2dUIToggleButton[] ToggleBtns
    {
        get { return toggleBtns; }
    }

    public int SelectedIndex
    {
        get { return selectedIndex; }
        set
        {
            if (selectedIndex != value)
            {
                selectedIndex = value;
                SetToggleButtonUsingSelectedIndex();
            }
        }
    }

    private void Awake()
    {
        foreach (tk2dUIToggleButton button in toggleBtns)
        {
            if (button != null)
            {
                button.isInToggleGroup = true;
                button.IsOn = false;
                button.OnToggle += ButtonToggle;
            }
        }
        SetToggleButtonUsingSelectedIndex();
    }

    private void SetToggleButtonUsingSelectedIndex()
    {
        if (selectedToggleButton != null)
        {
            selectedToggleButton.IsOn = false;
        }
        if (selectedIndex >= 0 && selectedIndex < toggleBtns.Length)
        {
            selectedToggleButton = toggleBtns[selectedIndex];
            selectedToggleButton.IsOn = true;
        }
        else
        {
            selectedToggleButton = null;
            selectedIndex = -1;
        }
        if (OnChange != null)
        {
            OnChange(this);
        }
    }

    private void ButtonToggle(tk2dUIToggleButton button)
    {
        if (button.IsOn && button != selectedToggleButton)
        {
            selectedIndex = Array.IndexOf(toggleBtns, button);
            SetToggleButtonUsingSelectedIndex();
        }
    }
}

public class tk2dUIProgressBar : MonoBehaviour, IScreenItem
{
    [SerializeField]
    private float percent;

    // Between 0 and 1.
    public float Value
    {
        get { return percent; }
        set { percent = Mathf.Clamp(value, 0f, 1f); }
    }

    public string ScreenText
    {
        get { return "progress:" + percent.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public enum Axes
    {
        XAxis,
        YAxis
    }

    [SerializeField]
    private float contentLength = 1;

    [SerializeField]
    private float percent;

    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; }
    }

    // The scroll position, 0 (start) to 1 (end).
    public float Value
    {
        get { return percent; }
        set { percent = Mathf.Clamp(value, 0f, 1f); }
    }
}

// A rectangle that the UI is laid out in; SetBounds moves its edges and reports by how much.
public class tk2dUILayout : MonoBehaviour
{
    // Bounds relative to the transform's position.
    [SerializeField]
    private Vector3 bMin = new Vector3(0, -1, 0);

    [SerializeField]
    private Vector3 bMax = new Vector3(1, 0, 0);

    public event Action<Vector3, Vector3> OnReshape;

    public void SetBounds(Vector3 pMin, Vector3 pMax)
    {
        Vector3 position = transform.position;
        Vector3 dMin = pMin - (position + bMin);
        Vector3 dMax = pMax - (position + bMax);
        bMin = pMin - position;
        bMax = pMax - position;
        if (OnReshape != null)
        {
            OnReshape(dMin, dMax);
        }
    }
}
