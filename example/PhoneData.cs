using System.Collections.Generic;
using UnityEngine;

// What the scenes give the phone side: the ad and payment components' values.
public static class PhoneData
{
	public static void RegisterData()
	{
		Engine.RegisterSceneData<CytarenSdk>(sdk =>
		{
			sdk.UCAppId = "100001";
			sdk.UCAppName = "Moto Race";
			// The store's items in Platform.callBilling's order: 6 gold packs, 6 money packs, the sale pack.
			sdk.iapItemOriginId = new List<string>
			{
				"gold_1", "gold_2", "gold_3", "gold_4", "gold_5", "gold_6",
				"money_1", "money_2", "money_3", "money_4", "money_5", "money_6",
				"sale_pack",
			};
		});
		Engine.RegisterSceneData<MotoShowPlatform>(p =>
		{
			p.speedKWithTouch = 5;
			p.speedReduceSpeed = 2;
		});
	}
}
