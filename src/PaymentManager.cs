/*
 * Registers the game's in-app product identifiers with the iOS purchase manager, attaches static
 * handlers to its store events, and turns store results into game actions. init must run before
 * buyItem or RestorePurchases so the products are registered and the handlers are listening.
 * Purchased transactions go to GarageManager.UpdatePurchase. Restored ones go through
 * UnlockProducts, which maps car IDs to VehicleType unlocks, and deferred or failed ones show a
 * native popup. All state is static and shared: IsInited is set by init and again when StoreKit
 * initialization succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PaymentManager
{
	/// <summary>
	/// Once true, init skips product registration and event subscription, so repeated calls do not
	/// add products or handlers a second time.
	/// </summary>
	public static bool IsInited = false;
		

		/// <summary>
		/// Cash pack IDs; these exact strings are both registered in init and compared against
		/// response.ProductIdentifier in the switches below.
		/// </summary>
		public const string CASH_10000 = "com.sylanor.miniracingadventures.10000coins";
		public const string CASH_60000 = "com.sylanor.miniracingadventures.60000coins";
		public const string CASH_150000 = "com.sylanor.miniracingadventures.150000coins";
		public const string CASH_500000 = "com.sylanor.miniracingadventures.500000coins";

		/// <summary>
		/// Car product IDs; each maps to exactly one VehicleType in UnlockProducts.
		/// </summary>
		public const string MINI_FJ = "com.sylanor.miniracingadventures.minifj";
		public const string WORMINATOR = "com.sylanor.miniracingadventures.worminator";
		public const string CHAMP_DRAGSTER = "com.sylanor.miniracingadventures.champdragster";
		public const string ROCK_CREEPER = "com.sylanor.miniracingadventures.rockcreeper";
		public const string DIRT_RACER = "com.sylanor.miniracingadventures.dirtracer";
		public const string LOCOMOTRUX = "com.sylanor.miniracingadventures.locomotrux";
		public const string MAD_BEAST = "com.sylanor.miniracingadventures.madbeast";


		private static Dictionary<string, int> AnaliticsDollarsMap ;


		/// <summary>
		/// Registration and subscription happen only on the first call, but the store is loaded on
		/// every call.
		/// </summary>
		public static void init() {

			Debug.Log("PaymentManager.init();");
			if(!IsInited) {

				Debug.Log("PaymentManager Adding PRODUCTS");

				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.CASH_10000);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.CASH_60000);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.CASH_150000);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.CASH_500000);

				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.MINI_FJ);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.WORMINATOR);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.CHAMP_DRAGSTER);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.ROCK_CREEPER);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.DIRT_RACER);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.LOCOMOTRUX);
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PaymentManager.MAD_BEAST);


				Debug.Log("PaymentManager Adding EVENT LISTENERS");

				// These are static events, so without the IsInited guard a second init would
				// attach each handler again and every store event would run it twice.
				IOSInAppPurchaseManager.OnVerificationComplete += HandleOnVerificationComplete;
				IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
				IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
				IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;

				IsInited  = true;
			}


			// Sits outside the guard so calling init again reloads the store even after setup is
			// done.
			ISN_Singleton<IOSInAppPurchaseManager>.Instance.LoadStore();


		}

		/// <summary>
		/// The outcome is not returned here; it arrives through the OnTransactionComplete handler.
		/// </summary>
		public static void buyItem(string productId) {
			ISN_Singleton<IOSInAppPurchaseManager>.Instance.BuyProduct(productId);

		}

		/// <summary>
		/// The overall outcome is reported through OnRestoreComplete, and restored items come back
		/// through OnTransactionComplete with state Restored.
		/// </summary>
		public static void RestorePurchases() {
			ISN_Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
		}

		private static void UnlockProducts(string productIdentifier) {
			// The four cash cases break without doing anything, and an unrecognised ID matches no
			// case, so both leave the garage unchanged. For example, MAD_BEAST unlocks
			// VehicleType.MadBeast.
			switch(productIdentifier){
			case CASH_10000:
				break;
			case CASH_60000:
				break;
			case CASH_150000:
				break;
			case CASH_500000:
				break;
				
			case MINI_FJ:
				GarageManager.instance.UnlockCar(VehicleType.MiniFJ);
				break;
			case WORMINATOR:
				GarageManager.instance.UnlockCar(VehicleType.Worminator);
				break;
			case CHAMP_DRAGSTER:
				GarageManager.instance.UnlockCar(VehicleType.ChampDragster);
				break;
			case ROCK_CREEPER:
				GarageManager.instance.UnlockCar(VehicleType.RockCreeper);
				break;
			case DIRT_RACER:
				GarageManager.instance.UnlockCar(VehicleType.DirtRacer);
				break;
			case LOCOMOTRUX:
				GarageManager.instance.UnlockCar(VehicleType.Locomotrux);
				break;
			case MAD_BEAST:
				GarageManager.instance.UnlockCar(VehicleType.MadBeast);
				break;
			}
		}


		//--------------------------------------
		//  EVENTS
		//--------------------------------------

		private static void OnTransactionComplete (IOSStoreKitResult response) {
			Debug.Log ("OnTransactionComplete: " +  response.ProductIdentifier);
			Debug.Log ("OnTransactionComplete: state: " + response.State);
			
			// Runs before the switch, so the buy-cash screen closes for every transaction state,
			// failures included.
			GarageManager.instance.CloseBuyCash();

			switch (response.State) {
			case InAppPurchaseState.Purchased:
				Debug.Log("PURCHASED!");
				// New purchases go to UpdatePurchase by identifier, not through UnlockProducts,
				// which handles only restores.
				GarageManager.instance.UpdatePurchase(response.ProductIdentifier);
				break;
			case InAppPurchaseState.Restored:
				UnlockProducts(response.ProductIdentifier);
				break;
			case InAppPurchaseState.Deferred:
				IOSNativePopUpManager.showMessage("Store Kit Response",  "product " + response.ProductIdentifier + " state: " + response.State.ToString());
				break;
			case InAppPurchaseState.Failed:
				IOSNativePopUpManager.showMessage("Check Your Internet",  "Purchase " + response.State.ToString() + "!");
				// Error is read only in the Failed branch.
				Debug.Log("Transaction failed with error, code: " + response.Error.Code);
				Debug.Log("Transaction failed with error, description: " + response.Error.Description);
				break;
			}
			

		}

		private static void OnRestoreComplete(IOSStoreKitRestoreResult res) {
			if(res.IsSucceeded) {
				IOSNativePopUpManager.showMessage("Success", "Restore Completed");
			} else {
				// Shows the error code in the title and its description as the message body.
				IOSNativePopUpManager.showMessage("Error: " + res.Error.Code, res.Error.Description);
			}
			
		}
		
		private static void HandleOnVerificationComplete(IOSStoreKitVerificationResponse response) {
			
			// The status is shown to the player, and the raw JSON is only logged.
			IOSNativePopUpManager.showMessage("Verification", "Transaction verification status: " + response.status.ToString());
			Debug.Log("ORIGINAL JSON: " + response.originalJSON);
			
		}
		
		private static void OnStoreKitInitComplete(ISN_Result result) {
			if(result.IsSucceeded) {
				// Sets the same flag that guards init, so a later init call skips registration.
				IsInited = true;
				int avaliableProductsCount = 0;
				// Counts the loaded products whose IsAvaliable flag is set.
				foreach(IOSProductTemplate tpl in ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products) {
					if(tpl.IsAvaliable) {
						avaliableProductsCount++;
					}
				}
			} else {
				// On failure only a log line is written, and IsInited keeps its current value.
				Debug.Log("StoreKit Init Failed. Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Description);
			}
		}


}
