using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CalvaLio
{
    /// <summary>
    /// Listens to the store and passes on each purchase it completes as PurchaseSuccessful.
    /// </summary>
    public class IAPController : MonoBehaviour
    {
        public event Action<Product> PurchaseSuccessful;

        private void Awake()
        {
            UnityPurchasing.Initialize(OnPurchaseCompleted);
        }

        private void OnPurchaseCompleted(Product product)
        {
            if (PurchaseSuccessful != null)
            {
                PurchaseSuccessful(product);
            }
        }
    }
}
