using System;
using UnityEngine;

namespace Common
{
    internal class StoreBridge : StoreBase, System.IDisposable
    {
        public StoreBridge(string[] pProductIds) : base(pProductIds)
        {
            isAvailable = true;
        }

        ~StoreBridge()
        {
            if (!disposed)
                Dispose();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
