// Stand-in for Unity IAP's ConfigurationBuilder (UnityEngine.Purchasing): the products to register.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        ConfigurationBuilder()
        {
        }

        public List<ProductDefinition> products { get; } = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored here, whereas Unity IAP's builder sets its store up from the
        /// module it is given.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }
}
