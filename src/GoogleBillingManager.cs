/*
 * Connects the app to Google Play billing, registers nine product IDs and turns completed
 * purchases into in-game rewards. Control runs through a chain of static event handlers: init
 * connects, OnBillingConnected asks for product details, OnRetrieveProductsFinised loads the store
 * and consumes any items still owned, and each successful purchase leads to a consume. The reward
 * is granted only when the consume succeeds, in OnProcessingConsumeProduct, through GemManager or
 * StarterPack. Two static flags prevent setting up twice and report whether the store finished
 * loading.
 */
using UnityEngine;


public class GoogleBillingManager : MonoBehaviour  {

	public const string gem_a = "gem_a";
	public const string gem_b = "gem_b";
	public const string gem_c = "gem_c";
	public const string gem_d = "gem_d";
	public const string gem_e = "gem_e";
	public const string gem_f = "gem_f";
	public const string gem_g = "gem_g";
	public const string gem_h = "gem_h";
	public const string starterpack = "starterpack_20170201";

	public const string BASE_64_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	
	/// <summary>
	/// Set at the end of init, so a second Awake or init call returns early instead of adding the
	/// products and event handlers again.
	/// </summary>
	private static bool ListnersAdded = false;
	/// <summary>
	/// Becomes true only after product details load successfully, and stays false if the connection
	/// or the product retrieval fails.
	/// </summary>
	private static bool _isInited = false;

	void Awake() {
		init();
	}

	/// <summary>
	/// The handlers are subscribed before Connect is called, so the setup result cannot arrive
	/// before OnBillingConnected is attached.
	/// </summary>
	public static  void init()  {
		if(ListnersAdded) {
			return;
		}
		
		
		AndroidInAppPurchaseManager.Client.AddProduct(gem_a);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_b);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_c);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_d);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_e);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_f);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_g);
		AndroidInAppPurchaseManager.Client.AddProduct(gem_h);
		
		AndroidInAppPurchaseManager.Client.AddProduct(starterpack);

		//listening for purchase and consume events
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;			
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		
		//listen for connection answer
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
		AndroidInAppPurchaseManager.Client.Connect (BASE_64_KEY); //connecting to the billing
		
		ListnersAdded = true;
	}
	
	/// <summary>
	/// The outcome is not returned here; it arrives later through OnProductPurchased.
	/// </summary>
	public static void purchase(string SKU) {
		AndroidInAppPurchaseManager.Client.Purchase(SKU);
	}
		
	public static void consume(string SKU) {
		AndroidInAppPurchaseManager.Client.Consume(SKU);
	}
	
	public static bool isInited {
		get {
			return _isInited;
		}
	}
	
	
	/// <summary>
	/// Consumes each known SKU right after purchase so that it can be bought again. An unknown SKU
	/// matches no case and is ignored, and no reward is granted at this step.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		
		switch(purchase.SKU) {
		case gem_a:
			consume(gem_a);
			break;
			//managed product
		case gem_b:
			consume(gem_b);
			break;
		case gem_c:
			consume(gem_c);
			break;
		case gem_d:
			consume(gem_d);
			break;
		case gem_e:
			consume(gem_e);
			break;
		case gem_f:
			consume(gem_f);
			break;
		case gem_g:
			consume(gem_g);
			break;
		case gem_h:
			consume(gem_h);
			break;
		case starterpack:
			consume(starterpack);
			break;
		}
		
	}
	
	/// <summary>
	/// Reached only from a successful consume, which includes the consumes started in
	/// UpdateStoreData. A purchase left unconsumed in an earlier run is therefore rewarded here
	/// after the store loads.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		
		switch(purchase.SKU) {


		case gem_a:
			
			GemManager.Instance.Gem_A();
			break;
		case gem_b:
			GemManager.Instance.Gem_B();
			
			break;
		case gem_c:
			GemManager.Instance.Gem_C();
			break;
		case gem_d:
			GemManager.Instance.Gem_D();
			break;
		case gem_e:
			GemManager.Instance.Gem_E();
			break;
		case gem_f:
			GemManager.Instance.Gem_F();
			break;
		case gem_g:
			GemManager.Instance.Gem_G();
			break;
		case gem_h:
			GemManager.Instance.Gem_H();
			break;

		case starterpack:
			StarterPack.Instance.StarterPackEvent();
			break;

		}
		
	}
	
	/// <summary>
	/// On success the purchase moves on to the consume step. On failure a native dialog shows the
	/// response code and message, and nothing is consumed or granted.
	/// </summary>
	private static void OnProductPurchased(BillingResult result) {
		if(result.IsSuccess) {
			
			//Product successfully purchased
			OnProcessingPurchasedProduct(result.Purchase);
			if(VerifyManager.Instance._debug){
				Debug.Log( result.Purchase.ToString() + "Result: ");
			}
		} else {
			AndroidMessage.Create("Product Purchase Failed", result.Response.ToString() + " " + result.Message);
		}
		
		if(VerifyManager.Instance._debug){
			Debug.Log ("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
		}
	}

	
	/// <summary>
	/// A failed consume shows a dialog, and OnProcessingConsumeProduct does not run, so no reward
	/// is given.
	/// </summary>
	private static void OnProductConsumed(BillingResult result) {
		if(result.IsSuccess) {
			OnProcessingConsumeProduct(result.Purchase);
		} else {
			AndroidMessage.Create("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
		}
		if(VerifyManager.Instance._debug){
			Debug.Log ("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
		}
	}
	
	
	
	/// <summary>
	/// Unsubscribing first means a later setup event cannot start product retrieval a second time.
	/// </summary>
	private static void OnBillingConnected(BillingResult result) {
		//Remove this handler. Billing is initiated once per app run.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		
		if(result.IsSuccess) {
			//Store connection is Successful. Next we loading product and customer purchasing details
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
		if(VerifyManager.Instance._debug){
			Debug.Log ("Connection Responce: " + result.Response.ToString() + " " + result.Message);
		}
	}
	
	static void OnRetrieveProductsFinised(BillingResult result) {
		//Remove this handler. Products is retrieved once per app run.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if(result.IsSuccess) {
			//Store connection is Successful. 
			//Next we updating store and check if we already aquired some products.
			UpdateStoreData();
			
			// Set after UpdateStoreData, so isInited reads true only once the products are loaded
			// and the gem UI is enabled.
			_isInited = true;
		} else {
			AndroidMessage.Create("Connection Responce", result.Response.ToString() + " " + result.Message);
		}
	}
	
	
	
	
	/// <summary>
	/// Copies each loaded product into VerifyManager's list. It then enables the starter pack check
	/// and the gem collider, and consumes every SKU the inventory still reports as owned.
	/// </summary>
	private static void UpdateStoreData() {
		//managed products > is products that are saved on user account, 
		//you have to consume the product to be able te let user buy it again
		
		foreach(GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products) {
			if(VerifyManager.Instance._debug){
				Debug.Log ("Loaded product: " + p.Title + " " + p.Price + " PriceAmountMicros: "
			           + p.PriceAmountMicros + " PriceCurrencyCode: " + p.PriceCurrencyCode + " " + p.LocalizedPrice);
			}
			VerifyManager.Instance._googleProductTemplate.Add(p);
		}
		StarterPack.Instance._check = true;
		UIManager.Instance.GemCollider (true);
		
		// An item still owned at startup is consumed here, and its reward then arrives through
		// OnProductConsumed, just as for a new purchase.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_a)) {
			consume (gem_a);
		}
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_b)) {
			consume (gem_b);
		}
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_c)) {
			consume (gem_c);
		}		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_d)) {
			consume (gem_d);
		}
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_e)) {
			consume (gem_e);
		}
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_f)) {
			consume (gem_f);
		}
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_g)) {
			consume (gem_g);
		}
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(gem_h)) {
			consume (gem_h);
		}
			
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased (starterpack)) {
			consume (starterpack);
		}
		
	}
}
