// Stand-in for the iOS store plug-in (billing is not rebuilt): only what PaymentManager calls.
// It answers unpaid: only a test's own call sets Paid.
using System;
using System.Collections.Generic;
using System.Text.Json;

public class ISN_Singleton<T> where T : new() {
	public static T Instance { get; } = new T();
}

public class ISN_Error {
	public int Code;
	public string Description;
}

public class ISN_Result {
	public ISN_Error Error;
	public bool IsSucceeded => Error == null;
}

public class IOSStoreKitRestoreResult : ISN_Result {
}

public enum InAppPurchaseState {
	Purchased,
	Restored,
	Deferred,
	Failed
}

public class IOSStoreKitResult : ISN_Result {
	public string ProductIdentifier;
	public InAppPurchaseState State;
}

public class IOSStoreKitVerificationResponse {
	public int status;
	public string originalJSON;
}

public class IOSProductTemplate {
	public string Id;
	public bool IsAvaliable;
}

public class IOSNativePopUpManager {
	public static void showMessage(string title, string message) {
		Console.WriteLine("[" + title + "] " + message);
	}
}

public class IOSInAppPurchaseManager {
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;
	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;

	public bool Paid;
	public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();
	readonly List<string> productIds = new List<string>();
	readonly List<string> purchased = new List<string>();

	public void AddProductId(string productId) {
		productIds.Add(productId);
	}

	public void LoadStore() {
		Products.Clear();
		foreach(string id in productIds) {
			// Every registered id is listed as available at once; the real store asks the App
			// Store, which can leave ids out.
			Products.Add(new IOSProductTemplate { Id = id, IsAvaliable = true });
		}
		OnStoreKitInitComplete?.Invoke(new ISN_Result());
	}

	public void BuyProduct(string productId) {
		IOSStoreKitResult result = new IOSStoreKitResult { ProductIdentifier = productId, State = InAppPurchaseState.Failed };
		if(!Products.Exists(p => p.Id == productId)) {
			result.Error = new ISN_Error { Code = 5, Description = "Product not in the store: " + productId };
		} else if(!Paid) {
			result.Error = new ISN_Error { Code = 2, Description = "Payment not made" };
		} else {
			purchased.Add(productId);
			result.State = InAppPurchaseState.Purchased;
		}
		OnTransactionComplete?.Invoke(result);
		if(result.State == InAppPurchaseState.Purchased) {
			OnVerificationComplete?.Invoke(new IOSStoreKitVerificationResponse { status = 0, originalJSON = JsonSerializer.Serialize(new { product_id = productId }) });
		}
	}

	public void RestorePurchases() {
		foreach(string id in purchased) {
			OnTransactionComplete?.Invoke(new IOSStoreKitResult { ProductIdentifier = id, State = InAppPurchaseState.Restored });
		}
		OnRestoreComplete?.Invoke(new IOSStoreKitRestoreResult());
	}
}
