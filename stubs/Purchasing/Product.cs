// Stand-in for Unity IAP's Product (UnityEngine.Purchasing): a product the store knows.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }

        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; }
    }
}
