// Stand-in for the Android Native (Stan's Assets) Google Play billing client: AndroidInAppPurchaseManager,
// AN_InAppClient, AndroidInventory, GoogleProductTemplate, GooglePurchaseTemplate, BillingResult.
// A plain local store: Connect answers setup success, RetrieveProducDetails answers success with the
// added products (in AddProduct order, no prices of their own), every Purchase answers NOT paid unless
// a test sets AndroidInAppPurchaseManager.TestAnswerPaid, Consume succeeds for a product bought while
// paid. Like the real service the answers come later: on the next frame (a hidden DontDestroyOnLoad
// object delivers them from its Update), since the game's handlers touch objects that wake up after
// the billing manager.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidInAppPurchaseManager
{
    /// <summary>Test hook: when true, Purchase answers paid (success) instead of not paid.</summary>
    public static bool TestAnswerPaid;

    public static event System.Action<BillingResult> ActionBillingSetupFinished;
    public static event System.Action<BillingResult> ActionRetrieveProducsFinished;
    public static event System.Action<BillingResult> ActionProductPurchased;
    public static event System.Action<BillingResult> ActionProductConsumed;

    private static AN_InAppClient _client = new AN_InAppClient();
    private static readonly Queue<System.Action> _pending = new Queue<System.Action>();
    private static BillingAnswerDispatcher _dispatcher;

    public static AN_InAppClient Client { get { return _client; } }

    internal static void AnswerSetup(BillingResult r) { Later(() => Raise(ActionBillingSetupFinished, r)); }
    internal static void AnswerRetrieve(BillingResult r) { Later(() => Raise(ActionRetrieveProducsFinished, r)); }
    internal static void AnswerPurchase(BillingResult r) { Later(() => Raise(ActionProductPurchased, r)); }
    internal static void AnswerConsume(BillingResult r) { Later(() => Raise(ActionProductConsumed, r)); }

    // The handlers are read when the answer is delivered, so (un)subscriptions made meanwhile count.
    private static void Raise(System.Action<BillingResult> handlers, BillingResult r)
    {
        if (handlers != null) handlers(r);
    }

    private static void Later(System.Action answer)
    {
        if (_dispatcher == null)
        {
            // First use, or the engine was reset (objects destroyed): answers still queued are stale.
            _pending.Clear();
            GameObject go = new GameObject("AndroidInAppPurchaseManager");
            Object.DontDestroyOnLoad(go);
            _dispatcher = go.AddComponent<BillingAnswerDispatcher>();
        }
        _pending.Enqueue(answer);
    }

    // A fresh process (Engine.Reset): no listeners, no products, unpaid answers.
    internal static void Reset()
    {
        TestAnswerPaid = false;
        ActionBillingSetupFinished = ActionRetrieveProducsFinished = ActionProductPurchased = ActionProductConsumed = null;
        _client = new AN_InAppClient();
        _pending.Clear();
        _dispatcher = null;
    }

    internal static void DeliverPending()
    {
        while (_pending.Count > 0) _pending.Dequeue()();
    }
}

internal class BillingAnswerDispatcher : MonoBehaviour
{
    void Update()
    {
        AndroidInAppPurchaseManager.DeliverPending();
    }
}

public class AN_InAppClient
{
    private readonly AndroidInventory _inventory = new AndroidInventory();
    private readonly HashSet<string> _paidNotConsumed = new HashSet<string>();
    private int _orders;

    public AndroidInventory Inventory { get { return _inventory; } }

    public void AddProduct(string SKU)
    {
        foreach (GoogleProductTemplate p in _inventory.Products)
            if (p.SKU == SKU) return;
        _inventory.Products.Add(new GoogleProductTemplate { SKU = SKU });
    }

    public void Connect(string base64EncodedPublicKey)
    {
        AndroidInAppPurchaseManager.AnswerSetup(new BillingResult(0, "Setup successful. (stand-in store)", null));
    }

    public void RetrieveProducDetails()
    {
        AndroidInAppPurchaseManager.AnswerRetrieve(new BillingResult(0, "Inventory refresh done. (stand-in store)", null));
    }

    public void Purchase(string SKU)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = SKU };
        if (AndroidInAppPurchaseManager.TestAnswerPaid)
        {
            _orders++;
            purchase.OrderId = "stand-in-order-" + _orders;
            _paidNotConsumed.Add(SKU);
            AndroidInAppPurchaseManager.AnswerPurchase(new BillingResult(0, "Purchase successful. (stand-in store)", purchase));
        }
        else
        {
            AndroidInAppPurchaseManager.AnswerPurchase(new BillingResult(1, "Purchase not paid: the stand-in store takes no payment.", purchase));
        }
    }

    public void Consume(string SKU)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = SKU };
        if (_paidNotConsumed.Remove(SKU))
            AndroidInAppPurchaseManager.AnswerConsume(new BillingResult(0, "Successful consume. (stand-in store)", purchase));
        else
            AndroidInAppPurchaseManager.AnswerConsume(new BillingResult(8, "Item not owned.", purchase));
    }
}

public class AndroidInventory
{
    private readonly List<GoogleProductTemplate> _products = new List<GoogleProductTemplate>();

    public List<GoogleProductTemplate> Products { get { return _products; } }

    /// <summary>The stand-in store keeps no owned products across runs: always false.</summary>
    public bool IsProductPurchased(string SKU) { return false; }
}

public class GoogleProductTemplate
{
    public string SKU;
    public string Title { get; }
    public string LocalizedPrice { get; }
    public long PriceAmountMicros { get; }
    public string PriceCurrencyCode { get; }
    public float Price { get { return PriceAmountMicros / 1000000f; } }
}

public class GooglePurchaseTemplate
{
    public string SKU;
    public string OrderId;

    public override string ToString() { return "SKU: " + SKU + " OrderId: " + OrderId; }
}

public class BillingResult
{
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }

    public int Response { get; private set; }
    public string Message { get; private set; }
    public GooglePurchaseTemplate Purchase { get; private set; }
    public bool IsSuccess { get { return Response == 0; } }
}
