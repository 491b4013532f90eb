/*
 * Shared state and callback slots for a store that loads product data and reports purchases.
 * Subclasses implement Initialize and HandlePurchase and raise the public delegates. The
 * constructor clears the disposed, requesting and available flags and keeps the product id array
 * as passed in. Dispose here only sets the disposed flag.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    internal abstract class StoreBase
    {
        protected bool disposed;
        protected bool isRequesting;
        protected bool isAvailable;
        protected string[] productIds;
        public Action<List<InAppProductData>> onProductsLoaded;
        public ProductIdHandler onPurchaseSuccess;
        public ProductIdHandler onPurchaseRestored;
        public ProductIdHandler onPurchaseFailed;
        public InitializedHandler onInitialized;
        public ErrorHandler onError;

        public delegate void ProductIdHandler(string pProductId);
        public delegate void InitializedHandler();
        public delegate void ErrorHandler(string pError);

        public abstract void HandlePurchase(string pProductId);
        public abstract void Initialize();

        public StoreBase(string[] pProductIds)
        {
            disposed = false;
            isRequesting = false;
            isAvailable = false;
            productIds = pProductIds;
        }

        /// <summary>
        /// Read-only from outside; only subclasses can change the flag.
        /// </summary>
        internal bool IsAvailable
        {
            get { return isAvailable; }
        }

        public virtual void Dispose()
        {
            disposed = true;
        }
    }
}
