// Stand-in for the platform's app store (billing service). It lists the products asked for and
// answers every purchase unpaid; there is no way to make it pay.
using System;

namespace AppStore
{
    public class StoreProduct
    {
        public string Id;
        public string Title;
        public string Price;
    }

    public interface IStoreService
    {
        void RequestProducts(string[] productIds, Action<StoreProduct[]> onLoaded);
        void Purchase(string productId, Action<string, bool> onDone);
    }

    public class StoreService : IStoreService
    {
        public void RequestProducts(string[] productIds, Action<StoreProduct[]> onLoaded)
        {
            var products = new StoreProduct[productIds.Length];
            for (int i = 0; i < productIds.Length; i++)
                products[i] = new StoreProduct { Id = productIds[i], Title = productIds[i], Price = "-" };
            onLoaded(products);
        }

        public void Purchase(string productId, Action<string, bool> onDone)
        {
            Console.WriteLine("[store] purchase of " + productId + " not paid");
            onDone(productId, false);
        }
    }
}
