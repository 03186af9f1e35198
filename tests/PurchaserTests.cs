using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaserTests : EngineTest
{
	[Fact]
	public void UnpaidPurchaseReachesTheMenuAsIAPFailedWithAReadableReason()
	{
		var menu = new GameObject("Main Camera").AddComponent<FailureReceiver>();
		new GameObject("IAP").AddComponent<Purchaser>();
		Frames(2);
		GameObject.Find("IAP").SendMessage("BuySmallGold");
		Frames(1);
		Assert.Equal("PaymentDeclined", menu.Reason);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Error"));
	}

	public class FailureReceiver : MonoBehaviour
	{
		public string Reason;
		public void IAPFailed(string reason) { Reason = reason; }
		public void SetIAPPrices(string prices) { }
	}
}
