/*
 * Grid data that holds one guild icon id for the icon picker.
 */
using UnityEngine;

public class UIGuildIconItemData :  IGridDataHolder
{
    public int avatar_id;
}
