/*
 * Routes in-app purchases through PlayerSystem.Instance.iap and applies what each bought product
 * grants. Buy installs success and failure callbacks, which both end in BuyCallback with the
 * product id, and then starts the purchase. GetOrCreateInstance builds the instance lazily, while
 * GetInstance may return null.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class SDKMessage : MonoBehaviour
{
	private static SDKMessage _instance;

	private float lastBuyTime;

	public static SDKMessage GetOrCreateInstance()
	{
		if (SDKMessage._instance == null)
		{
			GameObject go = new GameObject("SDKMessage");
			SDKMessage._instance = go.AddComponent<SDKMessage>();
		}
		return SDKMessage._instance;
	}

	public static SDKMessage GetInstance()
	{
		return SDKMessage._instance;
	}

	public void Buy(string id)
	{
		// Time.time is scaled, so while GameSpeed lowers Time.timeScale this 5-second guard lasts
		// longer in real time. Because lastBuyTime starts at 0, it also blocks buys in the first 5
		// scaled seconds.
		if (Time.time - this.lastBuyTime < 5f)
		{
			return;
		}
		this.lastBuyTime = Time.time;
		// The callbacks are reassigned on each Buy, so only the latest call's handlers stay
		// installed.
		PlayerSystem.Instance.iap.buySuc = delegate(PurchaseEventArgs e)
		{
			Debug.LogFormat("availableToPurchase:{0},hasReceipt:{1},receipt:[2],transactionID:{3}", new object[]
			{
				e.purchasedProduct.availableToPurchase,
				e.purchasedProduct.hasReceipt,
				e.purchasedProduct.receipt,
				e.purchasedProduct.transactionID
			});
			Debug.LogFormat("definition enabled:{0},id:{1},storeSpecificId:{2},type:{3}", new object[]
			{
				e.purchasedProduct.definition.enabled,
				e.purchasedProduct.definition.id,
				e.purchasedProduct.definition.storeSpecificId,
				e.purchasedProduct.definition.type
			});
			this.BuyCallback(e.purchasedProduct.definition.id, true, string.Empty);
		};
		PlayerSystem.Instance.iap.buyFail = delegate(Product product, PurchaseFailureReason reason)
		{
			this.BuyCallback(product.definition.id, false, reason.ToString());
		};
		PlayerSystem.Instance.iap.OnPurchaseClicked(id);
	}

	public void BuyCallback(string id, bool success, string error)
	{
		if (!string.IsNullOrEmpty(error))
		{
			Debug.LogError(error);
		}
		if (success)
		{
			// Amounts are fixed per id here rather than read from the id text, and an unknown id
			// grants nothing.
			switch (id)
			{
			case "double":
				PlayerSystem.Instance.isDoubleGold = true;
				Debug.Log("双倍GoldFly购买成功");
				break;
			case "1000_gold_coins":
				PlayerSystem.Instance.moneySys.Gold += 3000;
				Debug.Log("购买了GoldFly3000");
				break;
			case "10000_gold_coins":
				PlayerSystem.Instance.moneySys.Gold += 30000;
				Debug.Log("购买了GoldFly30000");
				break;
			case "100_dim_coins":
				PlayerSystem.Instance.moneySys.Dim += 200;
				Debug.Log("购买了水晶200");
				break;
			case "500_dim_coins":
				PlayerSystem.Instance.moneySys.Dim += 1000;
				Debug.Log("购买了水晶1000");
				break;
			case "tili":
				Debug.Log("购买了永久体力");
				TiliManager.SetWuxianTili();
				break;
			}
		}
	}
}
