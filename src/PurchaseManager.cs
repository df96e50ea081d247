/*
 * Registers one non-consumable and three consumable products with Unity IAP and keeps the store
 * controller in static fields shared by all instances. Awake starts initialization only while no
 * controller is stored. BuyProductID starts a purchase once the store is ready. ProcessPurchase
 * routes the finished product by id to one of two static events and then confirms it.
 * CheckBuyState reports whether a non-consumable has a receipt.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Покупки в игре: "noads" (навсегда) и три пачки карточек (расходуемые). Кнопки доната вызывают
/// BuyProductID, завершенная покупка поднимает OnPurchaseNonConsumable или OnPurchaseConsumable.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static and null until OnInitialized stores it. Every method that uses it checks for null
    /// first.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private static string[] NC_PRODUCTS = { "noads" };
    private static string[] C_PRODUCTS = { "common_5", "special_5", "gold_5" };

    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;
    public static event Action<PurchaseEventArgs> OnPurchaseConsumable;

    private void Awake()
    {
        // An instance that wakes after a successful initialization reuses the stored controller
        // instead of registering again.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in NC_PRODUCTS)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        foreach (string id in C_PRODUCTS)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Куплен ли товар навсегда: только для "noads", когда у магазина есть чек.
    /// </summary>
    public static bool CheckBuyState(string id)
    {
        if (m_StoreController == null)
        {
            return false;
        }
        Product product = m_StoreController.products.WithID(id);
        // Consumables never count as bought, even with a receipt.
        return product != null && product.definition.type == ProductType.NonConsumable && product.hasReceipt;
    }

    public void BuyProductID(string productId)
    {
        if (m_StoreController == null)
        {
            Debug.Log("Магазин не готов");
            return;
        }
        Product product = m_StoreController.products.WithID(productId);
        // An unknown id or a product the store marks unavailable is ignored without any message.
        if (product != null && product.availableToPurchase)
        {
            m_StoreController.InitiatePurchase(productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Магазин не запущен: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The id decides which event fires. An id in neither list raises no event.
        if (Array.IndexOf(C_PRODUCTS, args.purchasedProduct.definition.id) >= 0)
        {
            OnPurchaseConsumable?.Invoke(args);
        }
        else if (Array.IndexOf(NC_PRODUCTS, args.purchasedProduct.definition.id) >= 0)
        {
            OnPurchaseNonConsumable?.Invoke(args);
        }
        // The purchase is marked complete even when no one subscribes to the event.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Покупка не прошла: " + product.definition.id + ", " + failureReason);
    }
}
