using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP store for the product ids listed here: InAppyTlacitko buys by id, reads the products
/// through m_StoreController and asks for a restore, which only Apple platforms have.
/// </summary>
public class InAppy_moje : MonoBehaviour, IStoreListener
{
    [Header("Identifikatory produktu")]
    public string[] IDNonConsumable = new string[0];
    public string[] IDConsumable = new string[0];
    public string[] IDSubscription = new string[0];

    /// <summary>
    /// Null until the store is initialised. Static, so the store is initialised once per game and
    /// buttons need no reference.
    /// </summary>
    public static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        if (m_StoreController == null)
        {
            InicializujNakupy();
        }
    }

    void InicializujNakupy()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (string id in IDNonConsumable)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        foreach (string id in IDConsumable)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        foreach (string id in IDSubscription)
        {
            builder.AddProduct(id, ProductType.Subscription);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        if (m_StoreController == null)
        {
            print("InAppy: Obchod neni inicializovan, nelze koupit " + productId);
            return;
        }

        Product produkt = m_StoreController.products.WithID(productId);
        if (produkt != null && produkt.availableToPurchase)
        {
            print("InAppy: Kupuji " + productId);
            m_StoreController.InitiatePurchase(produkt);
        }
        else
        {
            print("InAppy: Produkt " + productId + " neni k dispozici");
        }
    }

    public void ObnoveniNakupu()
    {
        if (m_StoreController == null)
        {
            print("InAppy: Obchod neni inicializovan, nelze obnovit nakupy");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Restored purchases come back through ProcessPurchase.
            m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(vysledek =>
            {
                print("InAppy: Obnoveni nakupu | " + vysledek);
            });
        }
        else
        {
            print("InAppy: Obnoveni nakupu na teto platforme neni");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        print("InAppy: Obchod inicializovan");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print("InAppy: Inicializace selhala | " + error);
    }

    /// <summary>
    /// The purchase is only logged; an owned product then has a receipt, which disables its
    /// InAppyTlacitko.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        print("InAppy: Zakoupeno " + args.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        print("InAppy: Nakup " + product.definition.id + " selhal | " + failureReason);
    }
}
