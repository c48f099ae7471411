/*
 * Wraps Unity IAP for one consumable product, full_lives, behind a single eagerly built instance.
 * Initialize registers the product and hands this object to UnityPurchasing, which later calls
 * OnInitialized or OnInitializeFailed; success stores the controller and sets IsInitialized. Buy
 * works only after that point and starts a purchase whose outcome comes back through
 * ProcessPurchase or OnPurchaseFailed, each of which forwards to the matching event.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CatVsDog.Purchases
{
    public class PurchaseManager : IStoreListener
    {
        public const string FullLives = "full_lives";
        public event Action<PurchaseEventArgs> PurchaseComplete;
        public event Action<Product, PurchaseFailureReason> PurchaseFail;

        public event Action InitializationComplete;
        public event Action<InitializationFailureReason> InitializationFail;

        /// <summary>
        /// Built during static initialization; the private constructor leaves Instance as the only
        /// way to get one.
        /// </summary>
        private static readonly PurchaseManager instance = new PurchaseManager();
        public static PurchaseManager Instance { get { return instance; } }

        private PurchaseManager()
        {
        }

        private IStoreController _controller;
        private IExtensionProvider _extensions;

        public bool IsInitialized { get; private set; }

        public void Initialize()
        {
            Debug.Log("PurchaseManager.Initialize()");
            // IsInitialized turns true only in OnInitialized, so after a failed attempt a later
            // call starts initialization again.
            if (IsInitialized)
            {
                return;
            }

            IsInitialized = false;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(FullLives, ProductType.Consumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            _extensions = extensions;
            IsInitialized = true;

            if (InitializationComplete != null)
                InitializationComplete();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("Purchses initialization failed: " + error);

            if (InitializationFail != null)
                InitializationFail(error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("Product purchased: " + e.purchasedProduct.transactionID);

            if (PurchaseComplete != null)
                PurchaseComplete(e);

            // Returning Complete tells the store the transaction is finished as soon as the
            // handlers return, so the store does not keep it pending.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            if (PurchaseFail != null)
                PurchaseFail(product, failureReason);
        }

        public void Buy(string productId)
        {
            // Before initialization, or for an unknown or unavailable id, Buy only logs a warning
            // and raises no event.
            if (IsInitialized)
            {
                Product product = _controller.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    _controller.InitiatePurchase(product);
                }
                else
                {
                    Debug.LogWarning("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.LogWarning("BuyProductID FAIL. Not initialized.");
            }
        }
    }
}
