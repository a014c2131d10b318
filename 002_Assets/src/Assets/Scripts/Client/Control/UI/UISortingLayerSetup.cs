/*
 * UpdateLayers walks every descendant recursively and gives each renderer the same sorting layer
 * ID and order; this object's own renderer is left alone.
 */
using UnityEngine;

/// <summary>
/// 把子物体的渲染器放到同一个排序层（sorting layer / order）
/// </summary>
public class UISortingLayerSetup : MonoBehaviour
{
    public int SortingLayerID;
    public int SortingOrder;

    public void UpdateLayers()
    {
        UpdateLayers(transform);
    }

    void UpdateLayers(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // Objects without a renderer are skipped, but their children are still visited.
            if (child.renderer != null)
            {
                child.renderer.sortingLayerID = SortingLayerID;
                child.renderer.sortingOrder = SortingOrder;
            }
            UpdateLayers(child);
        }
    }
}
