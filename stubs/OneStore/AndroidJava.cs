// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject) as OneStoreInAppManager uses
// it, with the OneStore IAP plugin behind it: UnityPlayer.currentActivity is an activity object, and
// new AndroidJavaObject("com.onestore.iap.unity.RequestAdapter", objectName, activity, debug) is the plugin, which
// answers like UnitySendMessage: it calls the named method, with a JSON string, on the active object of that name.
// A payment request is answered unpaid with PaymentError; a receipt check with ReceiptVerificationError (no store
// signed it); other requests with CommandError. Only a test's call, AndroidJavaObject.CompletePaymentForTest(),
// sends a successful PaymentResponse (code "0000") for the last payment request.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly object[] args;
		static AndroidJavaObject lastPaymentAdapter;
		static string lastPaymentProduct;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; this.args = args; }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new NotSupportedException(className + "." + fieldName);
		}

		public void Call(string methodName, params object[] callArgs)
		{
			if (className != "com.onestore.iap.unity.RequestAdapter") return;
			if (methodName == "requestPayment")
			{
				lastPaymentAdapter = this;
				lastPaymentProduct = (string)callArgs[1];
				Send("PaymentError", "{\"code\":\"PAYMENT_DECLINED\",\"message\":\"payment declined: nothing is paid here\"}");
			}
			else if (methodName == "verifyReceipt")
				Send("ReceiptVerificationError", "{\"code\":\"INVALID_RECEIPT\",\"message\":\"no store signed this receipt\"}");
			else if (methodName.StartsWith("request"))
				Send("CommandError", "{\"code\":\"NOT_SUPPORTED\",\"message\":\"" + methodName + " is not served here\"}");
		}

		public void Dispose() { }

		/// <summary>Test only: the store reports the last requested payment as paid, through PaymentResponse.</summary>
		public static void CompletePaymentForTest()
		{
			if (lastPaymentAdapter == null) throw new InvalidOperationException("no OneStore payment was requested");
			string txid = "TEST" + DateTime.Now.Ticks;
			lastPaymentAdapter.Send("PaymentResponse", "{\"api\":\"requestPayment\",\"method\":\"\",\"result\":{\"code\":\"0000\",\"message\":\"\",\"txid\":\"" + txid
				+ "\",\"receipt\":\"test-receipt-" + lastPaymentProduct + "\"}}");
		}

		// UnitySendMessage: SendMessage(method, json) to the first active object named args[0], i.e. to each of its scripts.
		void Send(string method, string json)
		{
			foreach (GameObject root in Engine.Roots)
				foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
					if (t.name == (string)args[0])
					{
						foreach (MonoBehaviour mb in t.GetComponentsInChildren<MonoBehaviour>(false))
							if (mb.transform == t) Engine.Send(mb, method, json);
						return;
					}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
