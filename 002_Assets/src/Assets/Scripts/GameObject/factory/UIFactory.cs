/*
 * Builds UI objects by loading prefabs from Resources/UI/ under a name taken from an enum value or
 * a fixed string, and tears screens down again. Create logs an error and returns null when the
 * prefab is missing, and most creators pass that null on.
 */
using UnityEngine;

/// <summary>
/// 界面工厂：界面、特效和提示都由Resources下的UI/&lt;名字&gt;预制体实例化
/// </summary>
public class UIFactory : mySingleton<UIFactory>
{
    public UIBase CreateUI(UIConfig config)
    {
        // The enum member's name is the prefab name, so renaming a member means renaming the
        // prefab too.
        GameObject go = Create(config.ToString());
        if (go == null)
            return null;
        UIBase ui = go.GetComponent<UIBase>();
        ui.Name = config;
        return ui;
    }

    public UIEffect CreateUIEffect(UIEffectType type)
    {
        GameObject go = Create(type.ToString());
        return go == null ? null : go.GetComponent<UIEffect>();
    }

    public T CreateTipInstance<T>(TipsType type) where T : Component
    {
        GameObject go = Create(type.ToString());
        return go == null ? null : go.GetComponent<T>();
    }

    public UIAwardItems CreateAwardItem(AwardItemType type)
    {
        GameObject go = Create("UIAwardItems");
        UIAwardItems item = go.GetComponent<UIAwardItems>();
        item.Type = type;
        return item;
    }

    public void DestroyAwardItem(UIAwardItems item)
    {
        GameObject.Destroy(item.gameObject);
    }

    public void DestroyUI(GameObject go)
    {
        // Dispose runs first because Destroy only takes effect at the end of the frame.
        AbstractUIBase ui = go.GetComponent<AbstractUIBase>();
        if (ui != null)
            ui.Dispose();
        GameObject.Destroy(go);
    }

    GameObject Create(string name)
    {
        Object prefab = Resources.Load("UI/" + name);
        if (prefab == null)
        {
            Debug.LogError("UI prefab not found: UI/" + name);
            return null;
        }
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        go.name = name;
        return go;
    }
}
