/*
 * Registers product1 to product24 as consumables with Unity IAP in Awake, and keeps the store
 * controller once initialization succeeds. Purchase requests arrive only through
 * EventManager.BuyProduct while this component is enabled. Requests made before the store is ready
 * are dropped. Of all reported purchases, only the starter pack id grants a reward, through the
 * GameController's starter pack. Every purchase is marked Complete. Failures are only logged.
 */
namespace Velvomex.Ohsheep.IAP
{
    using Events;
    using Game;
    using UnityEngine;
    using UnityEngine.Purchasing;

    /// <summary>
    /// The store's 24 products, product n at all[n-1]. EventManager.DoBuyProduct(n) buys product n;
    /// a finished purchase of product 24, the starter pack, grants its reward.
    /// </summary>
    public class IAPManager : MonoBehaviour, IStoreListener
    {
        public static IAPManager Instance;

        private const int ProductCount = 24;
        public const int StarterPackProduct = 24;
        private IStoreController storeController;

        private void Awake()
        {
            Instance = this;
            ConfigurationBuilder builder = new ConfigurationBuilder();
            for (int i = 1; i <= ProductCount; i++)
            {
                builder.AddProduct(ProductId(i), ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        private void OnEnable()
        {
            EventManager.BuyProduct += BuyProduct;
        }

        private void OnDisable()
        {
            EventManager.BuyProduct -= BuyProduct;
        }

        public bool isInitialized()
        {
            return storeController != null;
        }

        public ProductCollection GetAllProduct()
        {
            // storeController is null until OnInitialized, so check isInitialized() before calling
            // this.
            return storeController.products;
        }

        private void BuyProduct(int productNumber)
        {
            if (isInitialized())
            {
                // Any number becomes an id, but only 1 to 24 were registered in Awake.
                storeController.InitiatePurchase(ProductId(productNumber));
            }
        }

        private static string ProductId(int productNumber)
        {
            return "product" + productNumber;
        }

        public void OnInitialized(IStoreController controller)
        {
            storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Store not initialized: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // Example: product 24 gives "product24", the only id that triggers RewardCallback.
            if (e.purchasedProduct.definition.id == ProductId(StarterPackProduct))
            {
                GameController.SharedInstance.starterPack.RewardCallback();
            }
            // Complete tells Unity IAP the purchase is finished for every product, including those
            // that grant nothing here.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase of " + product.definition.id + " declined: " + reason);
        }
    }
}
