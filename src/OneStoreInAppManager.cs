/*
 * Bridges Unity to a Java in-app purchase adapter created on the current Android activity. The
 * Request methods forward calls with the app id and product ids, and the public methods taking a
 * string receive the adapter's JSON replies, parse them with JsonUtility and log them. A payment
 * starts with RequestPaymenet, which remembers the chosen product id; PaymentResponse maps that id
 * back to its index, grants the item through the purchaser manager, saves, and then asks the
 * adapter to verify the receipt, whose result arrives in ReceiptVerificationResponse or
 * ReceiptVerificationError.
 */
using UnityEngine;

public class OneStoreInAppManager : MonoBehaviour
{
	AndroidJavaClass unityPlayerClass;
	AndroidJavaObject currentActivity;
	AndroidJavaObject iapRequestAdapter;

	const string appId = "YOUR_ONESTORE_APP_ID";
    bool DEBUG_MODE = false;

	/// <summary>
	/// Parallel to InAppNames: one index selects a product id, its name and the item index passed
	/// to CommonItemPurchase, so both arrays must keep the same order and length.
	/// </summary>
	string[] InAppIds 	= {
		"0910083339"
		,"0910083340"
		,"0910083341"
		,"0910083342"
		,"0910083343"
		,"0910083344"
		,"0910083345"
		,"0910083346"
	};
	
	string[] InAppNames = {
		"jewel1000"
		,"jewel2900"
		,"jewel4900"
		,"jewel9900"
		,"jewel19900"
		,"buff_package"
		,"cho_package"
		,"jung_package"
	};
	
	/// <summary>
	/// Holds the id of the last requested payment and is the only link between a request and its
	/// response, so a second request before the first reply overwrites it.
	/// </summary>
	string CurItemCode = string.Empty;
	
	void Start()
	{
		unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity  = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		if (currentActivity != null) 
		{
			// The adapter is created only when an activity was found.
			iapRequestAdapter = new AndroidJavaObject("com.onestore.iap.unity.RequestAdapter", "OneStoreInAppManager", currentActivity, DEBUG_MODE);
		}
	}
	
	void Destroy()
	{
		if (unityPlayerClass != null) 
		{
			unityPlayerClass.Dispose();
		}
		
		if (currentActivity != null) 
		{
			currentActivity.Dispose();
		}
		
		if (iapRequestAdapter != null) 
		{
			iapRequestAdapter.Dispose();
		}
	}
	
	public void Exit() 
	{
		if (iapRequestAdapter != null) 
		{
			Debug.Log ("Exit called!!!");
			iapRequestAdapter.Call("exit");
		}
	}
	
	public void RequestPurchaseHistory() 
	{
		iapRequestAdapter.Call("requestPurchaseHistory", new object[3] {false, appId, "YOUR_ONESTORE_HISTORY_ID"});
	}
	
	public void RequestProductInfo() 
	{
		iapRequestAdapter.Call("requestProductInfo", new object[2] {false, appId});
	}
	
	public void RequestCheckPurchasability() 
	{
		string[] productIds = {"0910024112"};
		iapRequestAdapter.Call("requestCheckPurchasability", new object[3] {false, appId, productIds});
	}
	
	public void RequestSubtractPoints() 
	{
		string[] productIds = {"0910024112"};
		iapRequestAdapter.Call("requestChangeProductProperties", new object[4] {false, "subtract_points", appId, productIds});
	}
	
	public void RequestCancelSubscription() 
	{
		string[] productIds = {"0910042744"};
		iapRequestAdapter.Call("requestChangeProductProperties", new object[4] {false, "cancel_subscription", appId, productIds});
	}
	
	public void CommandResponse(string response) 
	{
		Debug.Log ("--------------------------------------------------------");
		Debug.Log ("[UNITY] CommandResponse >>> " + response);
		Debug.Log ("--------------------------------------------------------");
		// JsonUtility fills only fields that match the declared response type; the parsed object
		// is only logged here.
		IapResponse.Response res = JsonUtility.FromJson<IapResponse.Response>(response);
		Debug.Log (">>> " + res.ToString());
		Debug.Log ("--------------------------------------------------------");
	}
	
	public void CommandError(string message) 
	{
		Debug.Log ("--------------------------------------------------------");
		Debug.Log ("[UNITY] CommandError >>> " + message);
		Debug.Log ("--------------------------------------------------------");
		IapError.Error err = JsonUtility.FromJson<IapError.Error>(message);
		Debug.Log (">>> " + err.ToString());
		Debug.Log ("--------------------------------------------------------");
	}
	
	public void RequestPaymenet(int index)
	{
		// The fourth argument is the player's GoogleId and the fifth an empty string; an index
		// outside 0 to 7 throws before CurItemCode is updated.
		iapRequestAdapter.Call("requestPayment", new object[5] {appId, InAppIds[index],
			InAppNames[index], Static.GetInstance.PlayerC.info.GoogleId, ""});

		// Recorded after the call so PaymentResponse can tell which product the reply belongs to.
		CurItemCode = InAppIds[index];
	}
	
	public void VerifyReceipt() 
	{
	}
	
	public void PaymentResponse(string response) 
	{
		Debug.Log ("--------------------------------------------------------");
		Debug.Log ("[UNITY] PaymentResponse >>> " + response);
		Debug.Log ("--------------------------------------------------------");
		IapResponse.Response res = JsonUtility.FromJson<IapResponse.Response>(response);
		Debug.Log (">>> " + res.ToString());
		Debug.Log ("--------------------------------------------------------");

		// Only a result code of "0000" grants items. The loop checks every id, and with eight
		// distinct ids at most one index matches; if CurItemCode is empty because no payment was
		// requested, nothing is granted but the save still runs.
		if ("0000" == res.result.code)
		{
			// 1000 jewel
			// 0910083339" 
			// 2900 jewel
			// 0910083340"
			// 4900 jewel
			// 0910083341"
			// 9900 jewel
			// 0910083342"
			// 19900 jewel
			// 0910083343"
			// buff package
			// 0910083344
			// cho package
			// 0910083345
			// jung package
			// 0910083346
			for (int i=0; i<InAppIds.Length; ++i)
			{
				if (InAppIds[i] == CurItemCode)
					Static.GetInstance.GetPurchaserManager().CommonItemPurchase(i);
			}

			// 결제에 성공에 성공했으면 강제로 저장
			Save.SaveInfo(Static.GetInstance.PlayerC);
		}

		// Receipt verification is requested after the grant branch whatever the result code was,
		// using the transaction id and receipt from the same response.
		iapRequestAdapter.Call("verifyReceipt", new object[3] {appId, res.result.txid, res.result.receipt});

	}
	
	public void PaymentError(string message) 
	{
		Debug.Log ("--------------------------------------------------------");
		Debug.Log ("[UNITY] PaymentError >>> " + message);
		Debug.Log ("--------------------------------------------------------");
		IapError.Error err = JsonUtility.FromJson<IapError.Error>(message);
		Debug.Log (">>> " + err.ToString());
		Debug.Log ("--------------------------------------------------------");
	}
	
	public void ReceiptVerificationResponse(string result) 
	{
		Debug.Log ("--------------------------------------------------------");
		Debug.Log ("[UNITY] ReceiptVerificationResponse >>> " + result);
		Debug.Log ("--------------------------------------------------------");
		// Parsed and logged only; the verification result does not change player state here.
		IapVerifyReceipt.VerifyReceipt verifyReceipt = JsonUtility.FromJson<IapVerifyReceipt.VerifyReceipt>(result);
		Debug.Log (">>> " + verifyReceipt.ToString());
		Debug.Log ("--------------------------------------------------------");
	}
	
	public void ReceiptVerificationError(string message) 
	{
		Debug.Log ("--------------------------------------------------------");
		Debug.Log ("[UNITY] ReceiptVerificationError >>> " + message);
		Debug.Log ("--------------------------------------------------------");
		IapError.Error err = JsonUtility.FromJson<IapError.Error>(message);
		Debug.Log (">>> " + err.ToString());
		Debug.Log ("--------------------------------------------------------");
	}
}
