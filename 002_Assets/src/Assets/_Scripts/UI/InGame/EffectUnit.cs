/*
 * Shows or hides an effect by turning its own GameObject on or off.
 */
using UnityEngine;

/// <summary>
/// 挂在界面上的特效：Play显示，Stop隐藏
/// </summary>
public class EffectUnit : MonoBehaviour
{
    public void Play()
    {
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
