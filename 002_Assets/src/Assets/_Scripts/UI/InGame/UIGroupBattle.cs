/*
 * Displays the battle HUD timer, stage counter and drop counts. On Awake it registers itself with
 * the UI manager as UI_Battles.
 */
using UnityEngine;

public class UIGroupBattle : MonoBehaviour
{
	public TextMesh Text_Timer;
    public TextMesh Text_Stage;
    public TextMesh Text_DropChest;
	public TextMesh Text_DropCoin;
    public int max;
	
    private void Awake()
    {
        mySingleton<MyUIManager>.Instance.UI_Battles = this;
        
    }

    public void SetDropCount(int count)
    {
        Debug.Log("Text_DropChest");
        Text_DropChest.text = count.ToString();
    }

    public void SetStageCount(int count)
    {
        // Shows the stages remaining over the max. For example, max 10 and count 3 give "7/10".
        int r = max - count;
        Text_Stage.text = r + "/" + max;
    }

	public void SetTimer(float timer)
	{
		// The time is cut to whole seconds before it is formatted.
		string r = GameUtility.GetTimerFormat((int)timer);
		Text_Timer.text = r;
	}

    public void HideStageCount()
    {
        Text_Stage.gameObject.SetActive(false);
    }
}
