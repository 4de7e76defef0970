/*
 * Starts a store purchase for one of two product IDs, with one shared callback for both. The
 * callback applies the matching unlock only when the store reports payment. An unpaid result is
 * just logged, and an ID matching neither product changes nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 内购：商店回复已付款后才解锁全部关卡或去广告
/// </summary>
public class Purchaser
{
    public static string kProductID_UnLockAllLevel = "unlock_all_level";
    public static string kProductID_RemoveAD = "remove_ads";

    public void BuyProduct_UnLockAllLevel()
    {
        Store.InitiatePurchase(kProductID_UnLockAllLevel, OnPurchaseResult);
    }

    public void BuyProduct_RemoveAD()
    {
        Store.InitiatePurchase(kProductID_RemoveAD, OnPurchaseResult);
    }

    private void OnPurchaseResult(string productId, bool isPaid)
    {
        if (!isPaid)
        {
            Debug.Log("购买未完成: " + productId);
            return;
        }
        if (productId == kProductID_UnLockAllLevel)
        {
            StaticPlayerPrefs.UnLockAllLevel();
        }
        else if (productId == kProductID_RemoveAD)
        {
            StaticPlayerPrefs.RemoveAds();
        }
    }
}
