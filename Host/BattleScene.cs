// The battle scene: the UI root, the HUD (counters and hero bar), the GameFactory (tagged, its own root), then the
// fight's stand-in (Fight.cs) with the battle's heroes.
using UnityEngine;

public static class BattleScene
{
    public static void Build()
    {
        GameObject root = MyUIManager.Instance.CreateUIRoot();
        Object.Instantiate(Resources.Load("Battle/GameFactory"));
        Add("UI/UIGroupBattle", root);
        Fight.Begin(Add("UI/UIBattleHeroList", root).GetComponent<UIBattleHeroList>());
    }

    static GameObject Add(string prefab, GameObject parent)
    {
        GameObject go = Object.Instantiate(Resources.Load(prefab)) as GameObject;
        go.name = prefab.Substring(3);
        go.transform.parent = parent.transform;
        return go;
    }
}
