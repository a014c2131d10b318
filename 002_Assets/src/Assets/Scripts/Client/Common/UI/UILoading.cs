/*
 * LoadScene defers Application.LoadLevel by one frame, using a coroutine on this screen.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 加载界面：盖住一切，下一帧加载场景（和Unity一样，LoadLevel不在调用它的那一帧里进行）
/// </summary>
public class UILoading : UIBase
{
    public void LoadScene(int scene)
    {
        StartCoroutine(Load(scene));
    }

    IEnumerator Load(int scene)
    {
        // Yielding null resumes on the next frame.
        yield return null;
        Application.LoadLevel(scene);
    }
}
