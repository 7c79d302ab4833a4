// Stand-in for Unity IAP's product catalog (UnityEngine.Purchasing.ProductCatalog). The default
// catalog is the text asset Resources "IAPProductCatalog", read as JSON in this form (every field
// but "id" may be left out; "type" is a ProductType name or number; "storeIDs" maps a store name,
// "GooglePlay" or "AppleAppStore", to the product's id there):
//   { "products": [ { "id": "gems_100", "type": "Consumable",
//                     "storeIDs": { "GooglePlay": "gems_100_gp" },
//                     "title": "100 Gems", "description": "A pile of gems", "price": "Rs 80.00" } ] }
// Without that asset the catalog is empty.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public Dictionary<string, string> storeIDs = new Dictionary<string, string>();
        public string title;
        public string description;
        public string price;

        // Null when the product has no id of its own in that store.
        public string GetStoreID(string store)
        {
            string storeId;
            return storeIDs.TryGetValue(store, out storeId) ? storeId : null;
        }
    }

    public class ProductCatalog
    {
        [JsonProperty("products")]
        List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts
        {
            get { return products; }
        }

        public static ProductCatalog LoadDefaultCatalog()
        {
            TextAsset asset = Resources.Load<TextAsset>("IAPProductCatalog");
            return asset != null ? JsonConvert.DeserializeObject<ProductCatalog>(asset.text) : new ProductCatalog();
        }
    }
}
