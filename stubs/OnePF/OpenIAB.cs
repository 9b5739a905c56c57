// Stand-in for the OpenIAB in-app billing plugin: the options and calls that the menu makes. There is
// no store here: a purchase is answered unpaid and raises nothing, unless a test's own call has set
// OpenIAB.paidForTest, in which case the store reports that sku as paid.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs, discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames, availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase
	{
		public string Sku { get; internal set; }
	}

	public static class OpenIAB
	{
		private static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
		private static Options options;
		public static bool paidForTest;

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			skus[sku] = storeName + ":" + storeSku;
		}

		public static void init(Options opt)
		{
			options = opt;
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (options == null || !skus.ContainsKey(sku))
			{
				UnityEngine.Debug.LogError("OpenIAB: not set up for " + sku);
				return;
			}
			UnityEngine.Debug.Log("OpenIAB: purchase of " + skus[sku] + (paidForTest ? " paid" : " not paid"));
			if (paidForTest) OpenIABEventManager.Succeeded(new Purchase { Sku = sku });
		}
	}
}

public class OpenIABEventManager
{
	public static event Action<OnePF.Purchase> purchaseSucceededEvent;

	internal static void Succeeded(OnePF.Purchase purchase)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}
}
