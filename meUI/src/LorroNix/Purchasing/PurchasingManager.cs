using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing.Extension;

namespace LorroNix.Purchasing
{
    using ProductType = UnityEngine.Purchasing.ProductType;
    public delegate void IapInitializedDelegate(InitializeFailError initializefailerror_);
    public delegate void PurchaseRestoredDelegate(bool restored_);
    public delegate bool PurchaseProcessDelegate(Product product_, PurchaseError error_);

    public class PurchasingManager : MonoBehaviour, IStoreListener
    {
        public List<ProductMeta> _productMetas = new List<ProductMeta>();

        private static PurchasingManager mInstance;
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;
        private ProductCatalog mCatalog;
        private bool checkProductReceipt = false;
        private Dictionary<string, UnityEngine.Purchasing.Product> mProductsDictionary = new Dictionary<string, UnityEngine.Purchasing.Product>();
        private PurchaseProcessDelegate mPurchaseProcessDelegate;
        private IapInitializedDelegate mIapInitializedDelegate;

        public static PurchasingManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    var go = new GameObject("IAPManager");
                    mInstance = go.AddComponent<PurchasingManager>();
                }

                return mInstance;
            }
        }

        public bool CheckProductReceipt
        {
            get
            {
                return checkProductReceipt;
            }
            set
            {
                checkProductReceipt = value;
            }
        }

        void Awake()
        {
            GameObject.DontDestroyOnLoad(gameObject);
            if (mInstance == null)
            {
                mInstance = this;
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }

        public void InitializePurchasing(IapInitializedDelegate initalizedCallback_, PurchaseProcessDelegate purchaseProcessCallback_)
        {
            mIapInitializedDelegate = initalizedCallback_;
            mPurchaseProcessDelegate = purchaseProcessCallback_;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            mCatalog = ProductCatalog.LoadDefaultCatalog();
            CatalogToProductMeta();

            IDs ids = null;

            for (int i = 0; i < _productMetas.Count; i++)
            {
                ids = IdsOfProductMeta(_productMetas[i]);
                if (ids == null)
                {
                    builder.AddProduct(_productMetas[i].productId, _productMetas[i].productType);
                }
                else
                {
                    builder.AddProduct(_productMetas[i].productId, _productMetas[i].productType, ids);
                }
            }

            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyProductID(string itemId_)
        {
            if (IsInitialized())
            {
                UnityEngine.Purchasing.Product product = m_StoreController.products.WithID(itemId_);

                if (product != null && product.availableToPurchase)
                {
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("IAP Not initialized.");
                UIRoot.root.UIConnection.manualShow();
            }
        }

        void IStoreListener.OnInitialized(IStoreController controller_, IExtensionProvider extensions_)
        {
            m_StoreController = controller_;
            m_StoreExtensionProvider = extensions_;
            AddProductsToTheDictionary();
            mIapInitializedDelegate.Invoke(null);
        }

        void IStoreListener.OnInitializeFailed(InitializationFailureReason error_)
        {
            var initializeFailError = new InitializeFailError();
            initializeFailError._initializeFailError = error_;

            mIapInitializedDelegate.Invoke(initializeFailError);
        }

        PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs args_)
        {
            var product = args_.purchasedProduct;
            var packageProduct = default(Product);
            if (CheckProductReceipt)
            {
                if (IsReceiptValidated(product))
                {
                    packageProduct = new Product(product);
                    if (mPurchaseProcessDelegate != null)
                    {
                        if (mPurchaseProcessDelegate.Invoke(packageProduct, null))
                        {
                            return PurchaseProcessingResult.Complete;
                        }
                    }
                }
            }
            else if (!CheckProductReceipt)
            {
                packageProduct = new Product(product);
                if (mPurchaseProcessDelegate != null)
                {
                    if (mPurchaseProcessDelegate.Invoke(packageProduct, null))
                    {
                        return PurchaseProcessingResult.Complete;
                    }
                }
            }

            return PurchaseProcessingResult.Pending;
        }

        void IStoreListener.OnPurchaseFailed(UnityEngine.Purchasing.Product product_, PurchaseFailureReason failureReason_)
        {
            if (mPurchaseProcessDelegate != null)
            {
                var packageProduct = new Product(product_);
                var purchaseError = new PurchaseError();
                purchaseError._purchasefailureReason = failureReason_;
                mPurchaseProcessDelegate.Invoke(packageProduct, purchaseError);
            }
        }

        public void ConfirmPendingPurchase(string productId_)
        {
            var product = m_StoreController.products.WithID(productId_);
            m_StoreController.ConfirmPendingPurchase(product);
        }

        public void RestorePurchases(PurchaseRestoredDelegate purchaseRestoreCallback_)
        {
            if (!IsInitialized())
            {
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result +
                        ". If no further messages, no purchases available to restore.");
                    if (result)
                    {
                        Debug.Log("Restore process has been successful.");
                        purchaseRestoreCallback_.Invoke(true);
                    }
                    else
                    {
                        Debug.Log("Restoration failed.");
                        purchaseRestoreCallback_.Invoke(false);
                    }
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
                purchaseRestoreCallback_.Invoke(false);
            }
        }

        /// If your game has downloadable content for example, then make sure the user has downloaded all the content before allowing them to 
        /// consume any purchased item with receipt validation enabled.

        private bool IsReceiptValidated(UnityEngine.Purchasing.Product product_)
        {
#if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX
            try
            {
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
                var receipt = product_.receipt;
                if (receipt == null)
                {
                    Debug.Log("IAP : No receipt found for the product with id " + product_);
                    return false;
                }

                var result = validator.Validate(receipt);
                bool validPurchase = false;
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    if (string.Equals(productReceipt.productID, string.IsNullOrEmpty(product_.definition.storeSpecificId) ?
                        product_.definition.id : product_.definition.storeSpecificId) &&
                        string.Equals(productReceipt.transactionID, product_.transactionID))
                    {
                        validPurchase = true;
                    }
                }

                return validPurchase;
            }
            catch (IAPSecurityException ex)
            {
                Debug.Log("IAP : Invalid receipt, content should not be rewarded. " + ex);
                return false;
            }
#endif
            return false;
        }

        public PurchasingManager AddProductID(string itemId_, ProductType productType_)
        {
            AddProductID(itemId_, productType_, null);
            return this;
        }

        public PurchasingManager AddProductID(string itemId_, ProductType productType_, Dictionary<StoreSpecificIdsEnum, string> _storeSpecificIds)
        {
            var productMeta = new ProductMeta();
            productMeta.productId = itemId_;
            productMeta.productType = productType_;

            if (_storeSpecificIds != null)
            {
                foreach (KeyValuePair<StoreSpecificIdsEnum, string> idAndEnum in _storeSpecificIds)
                {
                    productMeta.storeSpecificIds.Add(new StoreSpecifiIds(idAndEnum.Key, idAndEnum.Value));
                }
            }

            if (!IdIsAlreadyInTheList(itemId_))
            {
                _productMetas.Add(productMeta);
            }

            return this;
        }

        private void AddProductsToTheDictionary()
        {
            string key = null;
            foreach (UnityEngine.Purchasing.Product item in m_StoreController.products.all)
            {
                key = item.definition.id;
                if (!mProductsDictionary.ContainsKey(key))
                {
                    mProductsDictionary.Add(key, item);
                }
            }
        }

        public Product GetSpecificProductByProductId(string itemId_)
        {
            if (mProductsDictionary.ContainsKey(itemId_))
            {
                UnityEngine.Purchasing.Product product = mProductsDictionary[itemId_];
                var packageProduct = new Product(product);
                return packageProduct;
            }
            else
            {
                return null;
            }
        }

        private IDs IdsOfProductMeta(ProductMeta productMeta_)
        {
            var ids = new IDs();

            for (int i = 0; i < productMeta_.storeSpecificIds.Count; i++)
            {
                if (productMeta_.storeSpecificIds[i].store == StoreSpecificIdsEnum.AppleAppStore)
                {
                    ids.Add(productMeta_.storeSpecificIds[i].id, "AppleAppStore");
                }
                if (productMeta_.storeSpecificIds[i].store == StoreSpecificIdsEnum.GooglePlay)
                {
                    ids.Add(productMeta_.storeSpecificIds[i].id, "GooglePlay");
                }
            }

            int count = ids.Count();

            if (ids != null && count > 0)
            {
                return ids;
            }
            else
            {
                return null;
            }
        }

        private void CatalogToProductMeta()
        {
            foreach (ProductCatalogItem product in mCatalog.allProducts)
            {
                if (!IdIsAlreadyInTheList(product.id))
                {
                    var productMeta = new ProductMeta();
                    productMeta.productId = product.id;
                    productMeta.productType = product.type;

                    StoreSpecifiIds storeSpecifiIds = null;

                    if (product.GetStoreID(AppleAppStore.Name) != null)
                    {
                        storeSpecifiIds = new StoreSpecifiIds(StoreSpecificIdsEnum.AppleAppStore, product.GetStoreID(AppleAppStore.Name));
                        productMeta.storeSpecificIds.Add(storeSpecifiIds);
                    }
                    if (product.GetStoreID(GooglePlay.Name) != null)
                    {
                        storeSpecifiIds = new StoreSpecifiIds(StoreSpecificIdsEnum.GooglePlay, product.GetStoreID(GooglePlay.Name));
                        productMeta.storeSpecificIds.Add(storeSpecifiIds);
                    }
                    _productMetas.Add(productMeta);
                }
                else if (IdIsAlreadyInTheList(product.id))
                {
                    Debug.Log("Product with id : " + product.id + " is already in the ProductMetas, can't be added from IAPCatalog.");
                }
            }
        }

        private bool IdIsAlreadyInTheList(string id_)
        {
            string id = null;

            for (int i = 0; i < _productMetas.Count; i++)
            {
                id = _productMetas[i].productId;

                if (string.Equals(id_, id))
                {
                    Debug.Log("Product with ID [" + id_ + "] already exist in the List.");
                    return true;
                }
            }

            return false;
        }
    }

    [Serializable]
    public class ProductMeta
    {
        [Tooltip("Unique Product Id.")]
        public string productId;
        [Tooltip("Product type Consumable, NonConsumable or Subscription")]
        public ProductType productType;
        [Tooltip("Store Specific Product IDs")]
        public List<StoreSpecifiIds> storeSpecificIds = new List<StoreSpecifiIds>();
    }

    [Serializable]
    public class Product
    {
        private UnityEngine.Purchasing.Product product;

        public Product(UnityEngine.Purchasing.Product product)
        {
            this.product = product;
        }

        public string ID
        {
            get
            {
                return product.definition.id;
            }
        }

        public string Title
        {
            get
            {
                return product.metadata.localizedTitle;
            }
        }

        public string Description
        {
            get
            {
                return product.metadata.localizedDescription;
            }
        }

        public string Price
        {
            get
            {
                return product.metadata.localizedPriceString;
            }
        }
    }

    [Serializable]
    public class StoreSpecifiIds
    {
        public StoreSpecificIdsEnum store;
        public string id;

        public StoreSpecifiIds(StoreSpecificIdsEnum storeSpecificEnum_, string id_)
        {
            id = id_;
            store = storeSpecificEnum_;
        }
    }

    [Serializable]
    public class PurchaseError
    {
        public PurchaseFailureReason _purchasefailureReason;
    }

    [Serializable]
    public class InitializeFailError
    {
        public InitializationFailureReason _initializeFailError;
    }
}
