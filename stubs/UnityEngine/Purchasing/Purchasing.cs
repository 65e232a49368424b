// Stand-in for Unity IAP (a billing service, not rebuilt): a product with its definition and store
// metadata, and a store with no shop behind it: nothing is ever paid by itself, and only a test's own
// call to CompletePurchase makes a purchase succeed, which goes to the listener given to Initialize.
using System;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata;

        public Product(string id, decimal localizedPrice, string isoCurrencyCode)
        {
            definition = new ProductDefinition { id = id };
            metadata = new ProductMetadata { localizedPrice = localizedPrice, isoCurrencyCode = isoCurrencyCode };
        }
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode;
    }

    public static class UnityPurchasing
    {
        private static Action<Product> purchaseCompleted;

        public static void Initialize(Action<Product> onPurchaseCompleted) => purchaseCompleted = onPurchaseCompleted;

        public static void CompletePurchase(Product product)
        {
            Debug.Log("Purchase completed: " + product.definition.id);
            purchaseCompleted?.Invoke(product);
        }
    }
}
