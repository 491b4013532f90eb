namespace Common
{
    /// <summary>
    /// A product that the store sells.
    /// </summary>
    internal class InAppProductData
    {
        internal string ProductId;
        internal string Title;
        internal string Price;
    }
}
