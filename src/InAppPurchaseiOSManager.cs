/*
 * Adapts the iOS StoreKit plugin's events into per-request callbacks for loading the store, buying
 * products and restoring purchases. The singleton subscribes to the init, transaction and restore
 * events on first access. LoadStore reports success at once when the store is already loaded;
 * otherwise it starts loading and waits for OnStoreKitInitComplete. BuyProduct and RestoreProduct
 * both store their callbacks, and the results of both flow through OnTransactionComplete, so each
 * call replaces the callbacks of the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchaseiOSManager {

    #region iPhone Constants

    /// <summary>
    /// Product identifiers for AddProduct and BuyProduct, matching the Android list.
    /// </summary>
    public const string dog_diamond_10 = "dog_diamond_10";
    public const string dog_diamond_70 = "dog_diamond_70";
    public const string dog_diamond_150 = "dog_diamond_150";
    public const string dog_diamond_310 = "dog_diamond_310";
    public const string dog_diamond_900 = "dog_diamond_900";
    public const string dog_diamond_1900 = "dog_diamond_1900";

    #endregion

    #region singleton

    private static InAppPurchaseiOSManager _instance;

    /// <summary>
    /// Exposes the plugin's own product list. Its contents depend on the store having loaded.
    /// </summary>
    public static List<IOSProductTemplate> products {
        get {
            return IOSInAppPurchaseManager.instance.products;
        }
    }

    public static InAppPurchaseiOSManager instance {
        get {
            if (_instance == null) {
                _instance = new InAppPurchaseiOSManager ();
                _instance.Init ();
            }
            return _instance;
        }
    }

    public delegate void LoadStoreSuccessCallback();
    public delegate void LoadStoreFailedCallback();
    public event LoadStoreSuccessCallback loadStoreSuccessCallback;
    public event LoadStoreFailedCallback loadStoreFailedCallback;

    public delegate void TransactionSuccessCallback(IOSStoreKitResponse response);
    public delegate void TransactionFailedCallback(IOSStoreKitResponse response);
    public event TransactionSuccessCallback transactionSuccessCallback;
    public event TransactionFailedCallback transactionFailedCallback;


    void Init ()
    {
        IOSInAppPurchaseManager.instance.OnStoreKitInitComplete += OnStoreKitInitComplete;
        IOSInAppPurchaseManager.instance.OnTransactionComplete += OnTransactionComplete;
        IOSInAppPurchaseManager.instance.OnRestoreComplete += OnRestoreComplete;
    }

    #endregion

    /// <summary>
    /// Only forwards the ID to the plugin. Unlike the Android manager, no local record or type is
    /// kept.
    /// </summary>
    public static void AddProduct(string productId)
    {
        IOSInAppPurchaseManager.instance.addProductId(productId);
    }

    public void LoadStore(LoadStoreSuccessCallback _loadStoreSuccessCallback, LoadStoreFailedCallback _loadStoreFailedCallback)
    {
        loadStoreSuccessCallback = _loadStoreSuccessCallback;
        loadStoreFailedCallback = _loadStoreFailedCallback;

        if (IOSInAppPurchaseManager.instance.IsStoreLoaded)
            loadStoreSuccessCallback();
        else
            IOSInAppPurchaseManager.instance.loadStore();
    }

    public void BuyProduct(string product_id, TransactionSuccessCallback _transactionSuccessCallback, TransactionFailedCallback _transactionFailedCallback)
    {
        transactionSuccessCallback = _transactionSuccessCallback;
        transactionFailedCallback = _transactionFailedCallback;
        IOSInAppPurchaseManager.instance.buyProduct(product_id);
    }

    public void RestoreProduct(TransactionSuccessCallback _transactionSuccessCallback, TransactionFailedCallback _transactionFailedCallback)
    {
        transactionSuccessCallback = _transactionSuccessCallback;
        transactionFailedCallback = _transactionFailedCallback;
        IOSInAppPurchaseManager.instance.restorePurchases();
    }

    /// <summary>
    /// On success, also logs how many products the plugin now holds before reporting the load.
    /// </summary>
    void OnStoreKitInitComplete (ISN_Result result)
    {
        if (result.IsSucceeded) {
            Debug.Log ("Inited successfully, Avaliable products count: " + IOSInAppPurchaseManager.instance.products.Count);
            loadStoreSuccessCallback();
        } else {
            Debug.Log ("Failed in init Stoke Kit :(");
            loadStoreFailedCallback();
        }
    }

    /// <summary>
    /// Only logs the outcome. Neither transaction callback is called here.
    /// </summary>
    void OnRestoreComplete (ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log ("OnRestoreComplete");
        }
        else
        {
            Debug.Log ("Failed in RestoreComplete");
        }
    }
        
    /// <summary>
    /// Purchased and Restored both count as success. Deferred waits without calling anything, and
    /// Failed logs the error code and description before reporting failure. Every response,
    /// including a deferred one, also shows a native popup with the product and its state.
    /// </summary>
    void OnTransactionComplete (IOSStoreKitResponse response)
    {
        Debug.Log ("OnTransactionComplete: " + response.productIdentifier);
        Debug.Log ("OnTransactionComplete: state: " + response.state);
        switch (response.state) {
            case InAppPurchaseState.Purchased:
            case InAppPurchaseState.Restored:
                transactionSuccessCallback(response);
                break;
            case InAppPurchaseState.Deferred:
               break;
            case InAppPurchaseState.Failed:
                Debug.Log("Transaction failed with error, code: " + response.error.code);
                Debug.Log("Transaction failed with error, description: " + response.error.description);
                transactionFailedCallback(response);
                break;
         }
        IOSNativePopUpManager.showMessage ("Store Kit Response", "product " + response.productIdentifier + " state: " + response.state.ToString ());
    }
}
