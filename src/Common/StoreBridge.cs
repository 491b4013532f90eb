/*
 * Connects the platform store service to StoreBase. Initialize requests the configured product
 * ids, converts each returned StoreProduct into InAppProductData, then raises onProductsLoaded
 * followed by onInitialized. HandlePurchase forwards one purchase and routes the result to the
 * success or failure callback according to the paid flag. The bridge reports itself available as
 * soon as it is constructed.
 */
using System;
using System.Collections.Generic;
using AppStore;
using UnityEngine;

namespace Common
{
    internal class StoreBridge : StoreBase, System.IDisposable
    {
        /// <summary>
        /// The platform's store service.
        /// </summary>
        internal IStoreService Service = new StoreService();

        public StoreBridge(string[] pProductIds) : base(pProductIds)
        {
            isAvailable = true;
        }

        /// <summary>
        /// The finalizer calls Dispose only if Dispose has not already run.
        /// </summary>
        ~StoreBridge()
        {
            if (!disposed)
                Dispose();
        }

        public override void Initialize()
        {
            isRequesting = true;
            Service.RequestProducts(productIds, products =>
            {
                // Cleared before any callback runs, so handlers already see the request as
                // finished.
                isRequesting = false;
                List<InAppProductData> list = new List<InAppProductData>();
                foreach (StoreProduct product in products)
                {
                    list.Add(new InAppProductData { ProductId = product.Id, Title = product.Title, Price = product.Price });
                }
                if (onProductsLoaded != null)
                    onProductsLoaded(list);
                if (onInitialized != null)
                    onInitialized();
            });
        }

        public override void HandlePurchase(string pProductId)
        {
            Service.Purchase(pProductId, (productId, paid) =>
            {
                // The product id returned by the service is forwarded, not the pProductId
                // argument.
                ProductIdHandler handler = paid ? onPurchaseSuccess : onPurchaseFailed;
                if (handler != null)
                    handler(productId);
            });
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
