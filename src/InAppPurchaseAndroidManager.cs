/*
 * Adapts the Android billing plugin's static events into per-request success and failure callbacks
 * for a set of registered products. The singleton subscribes to the purchase, consume and
 * billing-setup events when it is first accessed. LoadStore connects billing, and the result comes
 * back through OnBillingConnected and OnRetriveProductsFinised to the load callbacks. BuyProduct
 * and the purchase and consume handlers treat each product by the type recorded in AddProduct. A
 * non-consumable is reported as success once owned, while a consumable is consumed first and
 * succeeds only when OnProductConsumed sees a purchased state. Each LoadStore or BuyProduct call
 * replaces the stored callbacks, so only the latest caller is notified.
 */
using System.Collections;

/// <summary>
/// Pairs a product SKU with its purchase type, as recorded by AddProduct.
/// </summary>
public class AndroidPurchaseObject
{
    public string SKU;
    public AndroidPurchaseType type;
}

public class InAppPurchaseAndroidManager
{
    #region Constants

    /// <summary>
    /// Product identifiers used with AddProduct and BuyProduct. The iOS manager declares the same
    /// values.
    /// </summary>
    public const string dog_diamond_10 = "dog_diamond_10";
    public const string dog_diamond_70 = "dog_diamond_70";
    public const string dog_diamond_150 = "dog_diamond_150";
    public const string dog_diamond_310 = "dog_diamond_310";
    public const string dog_diamond_900 = "dog_diamond_900";
    public const string dog_diamond_1900 = "dog_diamond_1900";

    #endregion

    #region singleton

    private static InAppPurchaseAndroidManager _instance; 

    /// <summary>
    /// Init runs only when the instance is first created, so the billing events are subscribed once
    /// for the lifetime of that instance.
    /// </summary>
    public static InAppPurchaseAndroidManager instance {
        get {
            if (_instance == null) {
                _instance = new InAppPurchaseAndroidManager ();
                _instance.Init ();
            }
            return _instance;
        }
    }
    public delegate void LoadStoreSuccessCallback();
    public delegate void LoadStoreFailedCallback();
    public event LoadStoreSuccessCallback loadStoreSuccessCallback;
    public event LoadStoreFailedCallback loadStoreFailedCallback;

    public delegate void TransactionSuccessCallback(GooglePurchaseTemplate purchase);
    public delegate void TransactionFailedCallback(GooglePurchaseTemplate purchase);
    public event TransactionSuccessCallback transactionSuccessCallback;
    public event TransactionFailedCallback transactionFailedCallback;


    /// <summary>
    /// Registered AndroidPurchaseObject entries, at most one per SKU. Both lookups below search
    /// this list linearly.
    /// </summary>
    ArrayList androidPurchases;
    void Init ()
    {
        androidPurchases = new ArrayList ();

        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
    }

    /// <summary>
    /// Returns the type of the first entry with this SKU. An unregistered SKU counts as Consumable,
    /// so it is consumed after purchase rather than kept.
    /// </summary>
    public AndroidPurchaseType GetAndroidPurchaseType (string SKU)
    {
        foreach (AndroidPurchaseObject androidPurchaseObject in androidPurchases)
        {
            if (androidPurchaseObject.SKU == SKU)
            {
                return androidPurchaseObject.type;
            }
        }
        return AndroidPurchaseType.Consumable;
    }

    public bool IsContainAndroidPurchase (string SKU)
    {
        foreach (AndroidPurchaseObject androidPurchaseObject in androidPurchases)
        {
            if (androidPurchaseObject.SKU == SKU)
            {
                return true;
            }
        }
        return false;
    }


    #endregion

    /// <summary>
    /// Registers the SKU with the plugin and records its type only the first time. A repeat call
    /// with a different type keeps the original type.
    /// </summary>
    public static void AddProduct(string productId, AndroidPurchaseType type)
    {
        if (!instance.IsContainAndroidPurchase(productId))
        {
            AndroidInAppPurchaseManager.instance.addProduct(productId);
            AndroidPurchaseObject androidPurchaseObject = new AndroidPurchaseObject();
            androidPurchaseObject.SKU = productId;
            androidPurchaseObject.type = type;
            instance.androidPurchases.Add(androidPurchaseObject);
        }
    }

    /// <summary>
    /// If billing is already connected, the success callback fires immediately. Otherwise loadStore
    /// starts a connection with the configured key, and OnBillingConnected reports later.
    /// </summary>
    public void LoadStore(LoadStoreSuccessCallback _loadStoreSuccessCallback, LoadStoreFailedCallback _loadStoreFailedCallback)
    {
        loadStoreSuccessCallback = _loadStoreSuccessCallback;
        loadStoreFailedCallback = _loadStoreFailedCallback;

        if (AndroidInAppPurchaseManager.instance.IsConnectd)
            loadStoreSuccessCallback();
        else
            AndroidInAppPurchaseManager.instance.loadStore(FenroRoSettings.instance.Base64);
    }

    /// <summary>
    /// An already owned product is resolved without a new purchase. A non-consumable succeeds at
    /// once with the stored details, while a consumable is consumed and finishes in
    /// OnProductConsumed. Any other product starts a purchase that finishes in OnProductPurchased.
    /// </summary>
    public void BuyProduct(string product_id, TransactionSuccessCallback _transactionSuccessCallback, TransactionFailedCallback _transactionFailedCallback)
    {
        transactionSuccessCallback = _transactionSuccessCallback;
        transactionFailedCallback = _transactionFailedCallback;

        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(product_id))
        {
            if (GetAndroidPurchaseType(product_id) == AndroidPurchaseType.Non_Consumable)
                transactionSuccessCallback(AndroidInAppPurchaseManager.instance.inventory.GetPurchaseDetails(product_id));
            else
                AndroidInAppPurchaseManager.instance.consume(product_id);
        }
        else
            AndroidInAppPurchaseManager.instance.purchase(product_id);
    }

    /// <summary>
    /// On success, the product details are requested and OnRetriveProductsFinised decides the load
    /// result. On failure, a native message shows the response and the load fails.
    /// </summary>
    void OnBillingConnected (BillingResult result)
    {
        if (result.isSuccess) {
            AndroidInAppPurchaseManager.instance.retrieveProducDetails ();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
        } else {
            AndroidMessage.Create ("OnBillingConnected Fail", result.response.ToString () + " " + result.message);
            loadStoreFailedCallback ();
        }
        UnityEngine.Debug.Log ("Connection Responce: " + result.response.ToString () + " " + result.message);
    }

    void OnRetriveProductsFinised (BillingResult result)
    {
        // Unsubscribes first so this handler runs once per successful connection and does not pile
        // up over repeated loads.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;

        if (result.isSuccess) {
            loadStoreSuccessCallback ();
        } else {
            AndroidMessage.Create ("OnRetriveProductsFail Connection Responce", result.response.ToString () + " " + result.message);
            loadStoreFailedCallback ();
        }
        UnityEngine.Debug.Log ("Connection Responce: " + result.response.ToString () + " " + result.message);
    }

    /// <summary>
    /// A success goes through OnProcessingPurchasedProduct. A failure whose message contains
    /// "Owned" is handled the same way BuyProduct handles an owned product. Any other failure
    /// reports transactionFailedCallback.
    /// </summary>
    void OnProductPurchased (BillingResult result)
    {
        AndroidMessage.Create ("Purchased Response: ", result.response.ToString () + " " + result.message);
        if (result.isSuccess)
            OnProcessingPurchasedProduct (result.purchase);
        else if (result.message.Contains ("Owned"))
        {
            if (GetAndroidPurchaseType(result.purchase.SKU) == AndroidPurchaseType.Non_Consumable)
                transactionSuccessCallback(result.purchase);
            else
                AndroidInAppPurchaseManager.instance.consume(result.purchase.SKU);
        }
        else
            transactionFailedCallback (result.purchase);

        UnityEngine.Debug.Log ("Purchased Responce: " + result.response.ToString () + " " + result.message);
    }

    void OnProductConsumed (BillingResult result)
    {
        if (result.isSuccess)
            OnProcessingConsumeProduct (result.purchase);
        else
            transactionFailedCallback (result.purchase);

        UnityEngine.Debug.Log ("Consumed Responce: " + result.response.ToString () + " " + result.message);
    }


    /// <summary>
    /// A non-consumable succeeds with the inventory's details for the SKU. A consumable is
    /// consumed, and OnProductConsumed reports the outcome later.
    /// </summary>
    private void OnProcessingPurchasedProduct (GooglePurchaseTemplate purchase)
    {
        if (GetAndroidPurchaseType(purchase.SKU) == AndroidPurchaseType.Non_Consumable)
            transactionSuccessCallback(AndroidInAppPurchaseManager.instance.inventory.GetPurchaseDetails(purchase.SKU));
        else
            AndroidInAppPurchaseManager.instance.consume(purchase.SKU);
    }

    /// <summary>
    /// Only the PURCHASED and CANCELED states raise a callback. Any other state leaves the request
    /// without a result.
    /// </summary>
    private void OnProcessingConsumeProduct (GooglePurchaseTemplate purchase)
    {
        switch (purchase.state)
        {
            case GooglePurchaseState.PURCHASED:
                transactionSuccessCallback(purchase);
                break;
            case GooglePurchaseState.CANCELED:
                transactionFailedCallback(purchase);
                break;
        }
    }
}
