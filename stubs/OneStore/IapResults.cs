// Stand-in for the OneStore IAP plugin's result classes (IapResponse.Response, IapError.Error,
// IapVerifyReceipt.VerifyReceipt) that OneStoreInAppManager reads with JsonUtility: plain fields matching the JSON
// that the bridge stand-in (AndroidJava.cs) sends, and a readable ToString.
using System;

public static class IapResponse
{
	[Serializable]
	public class Response
	{
		public string api;
		public string method;
		public Result result;
		public override string ToString() { return "api: " + api + ", method: " + method + ", result: {" + result + "}"; }
	}

	[Serializable]
	public class Result
	{
		public string code;
		public string message;
		public string txid;
		public string receipt;
		public override string ToString() { return "code: " + code + ", message: " + message + ", txid: " + txid + ", receipt: " + receipt; }
	}
}

public static class IapError
{
	[Serializable]
	public class Error
	{
		public string code;
		public string message;
		public override string ToString() { return "code: " + code + ", message: " + message; }
	}
}

public static class IapVerifyReceipt
{
	[Serializable]
	public class VerifyReceipt
	{
		public int status;
		public string detail;
		public string message;
		public override string ToString() { return "status: " + status + ", detail: " + detail + ", message: " + message; }
	}
}
