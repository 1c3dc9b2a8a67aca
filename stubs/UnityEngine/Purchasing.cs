// Substituto de UnityEngine.Purchasing (a loja do aplicativo). Os produtos vem do
// ConfigurationBuilder; toda compra volta nao paga (OnPurchaseFailed), a menos que um teste, por
// chamada propria, ponha UnityPurchasing.PagoPorTeste; restaurar nao acha nada pago. A loja do
// build (Google Play, Amazon, Samsung) vem de JOGO_LOJA.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum AppStore { GooglePlay, AmazonAppStore, SamsungApps }
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class WindowsStore { public const string Name = "WinRT"; }
    public static class AmazonApps { public const string Name = "AmazonApps"; }
    public static class SamsungApps { public const string Name = "SamsungApps"; }

    public class StandardPurchasingModule
    {
        static StandardPurchasingModule instancia;
        public static StandardPurchasingModule Instance() => instancia ??= new StandardPurchasingModule();

        /// <summary>JOGO_LOJA: GooglePlay (padrao), Amazon ou Samsung.</summary>
        public AppStore appStore
        {
            get
            {
                switch ((Environment.GetEnvironmentVariable("JOGO_LOJA") ?? "").ToLowerInvariant())
                {
                    case "amazon": return AppStore.AmazonAppStore;
                    case "samsung": return AppStore.SamsungApps;
                    default: return AppStore.GooglePlay;
                }
            }
        }

        internal string NomeDaLoja => appStore == AppStore.AmazonAppStore ? AmazonApps.Name
            : appStore == AppStore.SamsungApps ? SamsungApps.Name : GooglePlay.Name;
    }

    /// <summary>Codigo do produto em cada loja.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> porLoja = new Dictionary<string, string>();
        public void Add(string id, params string[] lojas) { foreach (var l in lojas) porLoja[l] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => porLoja.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => porLoja.GetEnumerator();
        internal string Na(string loja) => porLoja.TryGetValue(loja, out var id) ? id : null;
    }

    public class ConfigurationBuilder
    {
        internal List<Product> produtos = new List<Product>();
        internal StandardPurchasingModule modulo;

        public static ConfigurationBuilder Instance(StandardPurchasingModule modulo) => new ConfigurationBuilder { modulo = modulo };

        /// <summary>O titulo e o codigo; a descricao, o codigo na loja do build; o preco, so a loja real sabe.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType tipo, IDs ids)
        {
            string naLoja = ids.Na(modulo.NomeDaLoja) ?? id;
            produtos.Add(new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = naLoja, type = tipo },
                metadata = new ProductMetadata { localizedTitle = id, localizedDescription = naLoja, localizedPriceString = "" }
            });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedTitle;
        public string localizedDescription;
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        /// <summary>So um teste, por chamada propria, faz as compras serem pagas.</summary>
        public static bool PagoPorTeste;

        /// <summary>
        /// Answers at once, inside this call, where Unity IAP initializes asynchronously and
        /// reaches the listener later; no store is contacted, and the only failures here are no
        /// network (PurchasingUnavailable) or an empty builder (NoProductsAvailable).
        /// </summary>
        public static void Initialize(IStoreListener ouvinte, ConfigurationBuilder builder)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                ouvinte.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
            else if (builder.produtos.Count == 0)
                ouvinte.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
            {
                var loja = new Loja { ouvinte = ouvinte, products = new ProductCollection { all = builder.produtos.ToArray() } };
                ouvinte.OnInitialized(loja, loja);
            }
        }

        class Loja : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal IStoreListener ouvinte;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(string productId)
            {
                Product p = products.WithID(productId);
                Console.WriteLine("[loja] compra de " + productId + (PagoPorTeste ? ": paga" : ": nao paga"));
                // Whether a purchase is paid depends on PagoPorTeste alone, and the result that
                // ProcessPurchase returns is ignored, whereas Unity IAP uses that result to finish
                // the transaction.
                if (PagoPorTeste) ouvinte.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
                else ouvinte.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            /// <summary>
            /// Reports success without replaying any purchase through ProcessPurchase, whereas
            /// Unity IAP's Apple extension calls ProcessPurchase for each restored transaction
            /// before the callback.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[loja] nenhuma compra a restaurar");
                callback(true);
            }
        }
    }
}
