using UnityEngine;

/// <summary>大世界的建筑: a shop's building stands on the world map while the shop is available; a click opens it.</summary>
public class SceneBuildingControl : MonoBehaviour
{
    public static SceneBuildingControl Instance { get; private set; }

    public GameObject MysteryShop;

    void Awake()
    {
        // Set in Awake; shop code checks Instance for null while the world map is not loaded.
        Instance = this;
        MysteryShop.GetComponent<tk2dUIItem>().OnClick += OnMysteryShopClick;
        // Run at load, so the building matches the shop state; it can also drop an expired shop.
        CheckBuildings();
    }

    // the building opens the shop on the mystery shop's tab
    void OnMysteryShopClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ShopTabbed, (int)ShopID.Mystery);
    }

    public void CheckBuildings()
    {
        MysteryShop.SetActive(MyShopManager.Instance.ShopAvailable(ShopID.Mystery));
    }
}
