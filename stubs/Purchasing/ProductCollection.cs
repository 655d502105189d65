// Stand-in for Unity IAP's ProductCollection (UnityEngine.Purchasing): the store's products.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; }

        /// <summary>
        /// The product with this id, or null.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (var product in all)
            {
                if (product.definition.id == id)
                    return product;
            }
            return null;
        }
    }
}
