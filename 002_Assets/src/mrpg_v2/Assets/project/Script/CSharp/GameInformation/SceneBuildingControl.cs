using UnityEngine;

/// <summary>大世界的建筑: a shop's building stands on the world map while the shop is available.</summary>
public class SceneBuildingControl : MonoBehaviour
{
    public static SceneBuildingControl Instance { get; private set; }

    public GameObject MysteryShop;

    void Awake()
    {
        Instance = this;
        CheckBuildings();
    }

    public void CheckBuildings()
    {
        MysteryShop.SetActive(MyShopManager.Instance.ShopAvailable(ShopID.Mystery));
    }
}
