// The main scene: the UI root, the main menu and on it the player's head (with the texts UIHead finds by name) and the
// activity tray with its buttons.
using UnityEngine;

public static class MainScene
{
    public static void Build()
    {
        GameObject menu = Add("UI/UIMainMenu", MyUIManager.Instance.CreateUIRoot());
        GameObject head = Add("UI/UIHead", menu);
        new GameObject("RoleLevel").AddComponent<tk2dTextMesh>().transform.parent = head.transform;
        new GameObject("RoleName").AddComponent<TextMesh>().transform.parent = head.transform;
        new GameObject("VipLevel").AddComponent<tk2dTextMesh>().transform.parent = head.transform;
        GameObject tray = Add("UI/UIExtraGroupButton", menu).GetComponent<UIExtraGroupButton>().Container.gameObject;
        foreach (string entry in new[] { "DayLogin", "RankActivity", "LoginAwards", "Lucky", "Maze" })
            Add("UI/UIExtra" + entry, tray);
        Object.Instantiate(Resources.Load("Scene/SceneBuildingControl")).name = "SceneBuildingControl";
    }

    static GameObject Add(string prefab, GameObject parent)
    {
        GameObject go = Object.Instantiate(Resources.Load(prefab)) as GameObject;
        go.name = prefab.Substring(3);
        go.transform.parent = parent.transform;
        return go;
    }
}
