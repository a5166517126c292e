using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
	// Product identifiers for all products capable of being purchased.
	// Use these handles in the code to reference which product to purchase. Also use these values 
	// when defining the Product Identifiers on the store.
	private const string SKU_NAVE_ORION = "0a3kh52hjd9_nave";
	private const string SKU_NAVE_LIBRA = "1a4kh25hjd1_nave";
	private const string SKU_NAVE_TAURUS = "2a4j45b56bj7_ship";
	private const string SKU_DAMAGE = "9dg3jk46j3_damage";
	private const string SKU_ARMOR = "3b2ll36rts0_armor";
	private const string SKU_SHIELD = "4e3fs44kjh7_shiel";
	private const string SKU_SPEED = "9sgej345k3l_speed";
	private const string SKU_AOE= "2x7xx27asd1_aoe";



	/// <summary>
	/// The priceT0..priceT7 labels follow the order of the SKU constants. OnInitialized writes the
	/// Orion price into priceT0 and so on up to the AOE price in priceT7, so reordering either list
	/// puts prices on the wrong labels.
	/// </summary>
	public Text priceT0;
	public Text priceT1;
	public Text priceT2;
	public Text priceT3;
	public Text priceT4;
	public Text priceT5;
	public Text priceT6;
	public Text priceT7;

	// Cached reference to the Unity Purchasing system.
	public static IStoreController m_StoreController;          

	// Cached reference to Apple's extension, for OnInitialized() and specific Apple calls.
	private static IExtensionProvider m_StoreExtensionProvider; 

	private GV gv;

	void Awake()
	{
		GameObject gameManagerObject = GameObject.FindGameObjectWithTag("GeneralVars");
		if (gameManagerObject != null)
		{
			gv = gameManagerObject.GetComponent <GV>();
		}
	}

	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
		// Already set up in an earlier scene: fill this shop's prices from the kept references.
		else
		{
			OnInitialized(m_StoreController, m_StoreExtensionProvider);
		}
	}

	/// <summary>
	/// Every SKU sold must be added here. OnInitialized reads metadata from each WithID lookup with
	/// no null check, so it relies on all eight being registered.
	/// </summary>
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		// Add a product to sell / restore by way of its identifier.
		builder.AddProduct (SKU_NAVE_ORION, ProductType.NonConsumable);
		// NonConsumable products keep a receipt with the store, so OnInitialized can grant them
		// again through hasReceipt.
		builder.AddProduct (SKU_NAVE_LIBRA, ProductType.NonConsumable);
		builder.AddProduct (SKU_NAVE_TAURUS, ProductType.NonConsumable);
		builder.AddProduct (SKU_DAMAGE, ProductType.NonConsumable);
		builder.AddProduct (SKU_ARMOR, ProductType.NonConsumable);
		builder.AddProduct (SKU_SHIELD, ProductType.NonConsumable);
		builder.AddProduct (SKU_SPEED, ProductType.NonConsumable);
		builder.AddProduct (SKU_AOE, ProductType.NonConsumable);

		// Initialization finishes asynchronously in OnInitialized or OnInitializeFailed. Until
		// then IsInitialized is false, and BuyProductID and RestorePurchases do nothing.
		UnityPurchasing.Initialize (this, builder);
	}


	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// The label order matches the SKU order, as noted on the priceT fields.
		priceT0.text = m_StoreController.products.WithID (SKU_NAVE_ORION).metadata.localizedPriceString;
		priceT1.text = m_StoreController.products.WithID (SKU_NAVE_LIBRA).metadata.localizedPriceString;
		priceT2.text = m_StoreController.products.WithID (SKU_NAVE_TAURUS).metadata.localizedPriceString;
		priceT3.text = m_StoreController.products.WithID (SKU_DAMAGE).metadata.localizedPriceString;
		priceT4.text = m_StoreController.products.WithID (SKU_ARMOR).metadata.localizedPriceString;
		priceT5.text = m_StoreController.products.WithID (SKU_SHIELD).metadata.localizedPriceString;
		priceT6.text = m_StoreController.products.WithID (SKU_SPEED).metadata.localizedPriceString;
		priceT7.text = m_StoreController.products.WithID (SKU_AOE).metadata.localizedPriceString;

		//Restaurar compras.
		if (m_StoreController.products.WithID (SKU_NAVE_ORION).hasReceipt) {
			// Each grant is written twice: to the static GV field for this run and to PlayerPrefs
			// for later sessions. OffPubilis runs once per owned product and rewrites the same
			// value each time.
			OffPubilis ();
			GV.shXeBOy1 = 1;
			PlayerPrefs.SetInt ("BuyShip1", 1);
		}
		if (m_StoreController.products.WithID (SKU_NAVE_LIBRA).hasReceipt) {
			OffPubilis ();
			GV.shXeBOy2 = 1;
			PlayerPrefs.SetInt ("BuyShip2", 1);
		}
		if (m_StoreController.products.WithID (SKU_NAVE_TAURUS).hasReceipt) {
			OffPubilis ();
			GV.shXeBOy3 = 1;
			PlayerPrefs.SetInt ("BuyShip3", 1);
		}
		if (m_StoreController.products.WithID (SKU_DAMAGE).hasReceipt) {
			OffPubilis ();
			// UI_Armory treats an upgrade as owned by comparing against these exact values (1.5f,
			// 200f, 6). ProcessPurchase must assign the same values, and a change here has to be
			// made in all three places.
			GV.damageX = 1.5f;
			PlayerPrefs.SetInt ("BuyDamage", 1);
		}
		if (m_StoreController.products.WithID (SKU_ARMOR).hasReceipt) {
			OffPubilis ();
			GV.armor = 200f;
			PlayerPrefs.SetInt ("BuyArmor", 1);
		}
		if (m_StoreController.products.WithID (SKU_SHIELD).hasReceipt) {
			OffPubilis ();
			GV.shield = 200f;
			PlayerPrefs.SetInt ("BuyShield", 1);
		}
		if (m_StoreController.products.WithID (SKU_SPEED).hasReceipt) {
			OffPubilis ();
			GV.speedX = 1.5f;
			PlayerPrefs.SetInt ("BuySpeed", 1);
		}
		if (m_StoreController.products.WithID (SKU_AOE).hasReceipt) {
			OffPubilis ();
			GV.w_AOE = 6;
			PlayerPrefs.SetInt ("BuyAOE", 1);
		}

		// This is set only after every receipt has been applied, so anything that sees 1 also sees
		// the restored values. OnInitializeFailed sets -1 instead.
		GV.restoreIAB = 1;
	}

	/// <summary>
	/// This writes 112 to GV.majakrias and to the "sMajakrias" key. It is called after every
	/// purchase and every restored receipt.
	/// </summary>
	private void OffPubilis()
	{
		GV.majakrias = 112;
		PlayerPrefs.SetInt ("sMajakrias",112);
	}


	/// <summary>
	/// Price labels and GV values are left untouched, and m_StoreController stays null, so the next
	/// Start calls InitializePurchasing again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		GV.restoreIAB = -1;
	}


	/// <summary>
	/// Names are compared exactly and are case-sensitive. An unknown name, or null, matches no
	/// branch and buys nothing.
	/// </summary>
	public void PurchaseProduct(String ship)
	{
		if (ship == "Ship1") {
			BuyProductID (SKU_NAVE_ORION);
		}
		if (ship == "Ship2") {
			BuyProductID (SKU_NAVE_LIBRA);
		}
		if (ship == "Ship3") {
			BuyProductID (SKU_NAVE_TAURUS);
		}
		if (ship == "Damage") {
			BuyProductID (SKU_DAMAGE);
		}
		if (ship == "Shield") {
			BuyProductID (SKU_SHIELD);
		}
		if (ship == "Armor") {
			BuyProductID (SKU_ARMOR);
		}
		if (ship == "Speed") {
			BuyProductID (SKU_SPEED);
		}
		if (ship == "AOE") {
			BuyProductID (SKU_AOE);
		}
	}

	/// <summary>
	/// When Purchasing is not initialized or the product is unavailable, this returns silently, and
	/// neither ProcessPurchase nor OnPurchaseFailed is called.
	/// </summary>
	void BuyProductID(string productId)
	{
		// If the stores throw an unexpected exception, use try..catch to protect my logic here.
		try
		{
			// If Purchasing has been initialized ...
			if (IsInitialized())
			{
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.
					m_StoreController.InitiatePurchase(product);
				}
			}
		}
		// Complete the unexpected exception handling ...
		catch (Exception e)
		{
			// ... by reporting any unexpected exception for later diagnosis.
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	/// <summary>
	/// Returning Complete tells the store this purchase is finished, so it is not delivered again.
	/// Ship purchases also select the bought ship through GV.shipName and the "Ship" key, while
	/// upgrades leave the selection alone.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
	{
		// A product has been purchased by this user.

		if (String.Equals(args.purchasedProduct.definition.id, SKU_NAVE_ORION, StringComparison.Ordinal))
		{
			GV.shipName = "Ship1";
			PlayerPrefs.SetString ("Ship", GV.shipName);
			GV.shXeBOy1 = 1;
			PlayerPrefs.SetInt ("BuyShip1", 1);

			// The Analytics product name is the SKU with GV.shipName appended, which at this point
			// is "Ship1".
			Analytics.Transaction(args.purchasedProduct.definition.id + GV.shipName,args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();

		}
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_NAVE_LIBRA, StringComparison.Ordinal))
		{
			GV.shipName = "Ship2";
			PlayerPrefs.SetString ("Ship", GV.shipName);
			GV.shXeBOy2 = 1;
			PlayerPrefs.SetInt ("BuyShip2", 1);

			Analytics.Transaction(args.purchasedProduct.definition.id + GV.shipName,args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_NAVE_TAURUS, StringComparison.Ordinal))
		{
			GV.shipName = "Ship3";
			PlayerPrefs.SetString ("Ship", GV.shipName);
			GV.shXeBOy3 = 1;
			PlayerPrefs.SetInt ("BuyShip3", 1);

			Analytics.Transaction(args.purchasedProduct.definition.id + GV.shipName,args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		// Damage!!!!!
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_DAMAGE, StringComparison.Ordinal))
		{
			GV.damageX = 1.5f;
			PlayerPrefs.SetInt ("BuyDamage",1);

			Analytics.Transaction(args.purchasedProduct.definition.id + "Damage",args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_SHIELD, StringComparison.Ordinal))
		{
			GV.shield = 200f;
			PlayerPrefs.SetInt ("BuyShield",1);

			Analytics.Transaction(args.purchasedProduct.definition.id + "Shield",args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_ARMOR, StringComparison.Ordinal))
		{
			GV.armor = 200f;
			PlayerPrefs.SetInt ("BuyArmor",1);

			Analytics.Transaction(args.purchasedProduct.definition.id + "Armor",args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_SPEED, StringComparison.Ordinal))
		{
			GV.speedX = 1.5f;
			PlayerPrefs.SetInt ("BuySpeed",1);

			Analytics.Transaction(args.purchasedProduct.definition.id + "Speed",args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, SKU_AOE, StringComparison.Ordinal))
		{
			GV.w_AOE = 6;
			PlayerPrefs.SetInt ("BuyAOE",1);

			Analytics.Transaction(args.purchasedProduct.definition.id + "AOE",args.purchasedProduct.metadata.localizedPrice,args.purchasedProduct.metadata.isoCurrencyCode,args.purchasedProduct.receipt,args.purchasedProduct.transactionID);
			OffPubilis ();
		}
		// Or ... an unknown product has been purchased by this user.
		else 
		{
			// Unrecognised ids are only logged, yet they still fall through to Complete below.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Return a flag indicating that this product has completely been received.
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// No GV value changes, so UI_Armory keeps showing the buy button for this product.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
	{
		// A product purchase attempt did not succeed.
	}

	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... stop restoring.
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Previously purchased products 
			// are delivered through ProcessPurchase.
			apple.RestoreTransactions((result) => {
			});
		}
	}
}
