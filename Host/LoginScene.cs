// The login scene: the UI root, the gateway (server list) started by LoginControl, and the account panel on it.
using UnityEngine;

public static class LoginScene
{
    public const int Level = 1;

    public static void Build()
    {
        MyUIManager.Instance.CreateUIRoot();
        UIGateway gateway = Create<UIGateway>("UI/UIGateway");
        Create<UILogin>("UI/UILogin").Gateway = gateway;
        new GameObject("LoginControl").AddComponent<LoginControl>().UI_Gateway = gateway;
    }

    static T Create<T>(string prefab) where T : Component
    {
        GameObject go = Object.Instantiate(Resources.Load(prefab)) as GameObject;
        go.name = typeof(T).Name;
        return go.GetComponent<T>();
    }
}
