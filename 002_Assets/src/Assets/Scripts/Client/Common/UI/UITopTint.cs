/*
 * Status bar that registers and hides itself in Awake; Message sets its text and shows it until
 * Close hides it again.
 */
using UnityEngine;

/// <summary>
/// 顶部提示条（如"连接中"），直到Close
/// </summary>
public class UITopTint : MonoBehaviour
{
    public TextMesh Text;

    void Awake()
    {
        mySingleton<MyUIManager>.Instance.UI_TopTint = this;
        gameObject.SetActive(false);
    }

    public void Message(string text)
    {
        Text.text = text;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
