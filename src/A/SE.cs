/*
 * Decides whether the shop button gets a notification badge and builds it. The first-visit text is
 * used for one side when enough order maps are won, the first-time flag is set and C(SharedState)
 * finds an upgraded item; otherwise the current ShopOffers offer fills its discount into a text.
 * With neither, null is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/*
	 * Builds the notification badge of the shop button
	 */
	public sealed class SE
	{
		/// <summary>
		/// Stops at the first BL entry whose GetTotalLevel() is non-zero; entries of any other EJ
		/// type are skipped.
		/// </summary>
		protected static bool C(SharedState sharedState)
		{
			System.Collections.Generic.List<EJ>.Enumerator enumerator = sharedState.ItemManager.ItemsData.GetEnumerator();
			bool result;
			try
			{
				while (enumerator.MoveNext())
				{
					EJ current = enumerator.Current;
					BL item = current as BL;
					if (item != null && item.GetTotalLevel() != 0)
					{
						return XQ.C(12376) != 0;
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			result = XQ.C(12380) != 0;
			return result;
		}

		public static CH C(Stage stage, SharedState sharedState, FastTexture texture, VO font, int depth)
		{
			CH badge = null;
			string text = null;
			if ((int)sharedState.Side == XQ.C(12384) && sharedState.WonOrderMaps > XQ.C(12388) && sharedState.ShowClickOnShopFirstTime && SE.C(sharedState))
			{
				text = sharedState.Texts.C(WQ.C(7786));
			}
			else
			{
				OB offer = sharedState.ShopOffers.C(sharedState.Side);
				if (offer != null)
				{
					text = sharedState.Texts.C(WQ.C(7805)).Replace(WQ.C(6342), offer.PercentDiscount.ToString());
					// Building the offer badge also writes ShowClickOnShopOffer on the shared
					// state.
					sharedState.ShowClickOnShopOffer = XQ.C(12392) != 0;
				}
			}
			if (text != null)
			{
				badge = new CH(stage, texture, font, text, depth);
				badge.C();
				badge.C(new BQ(ZP.C(ZP.D(XQ.C(12396)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(12400)), Stage.FixNoStretch)));
				badge.C(ZP.D(XQ.C(12404)));
			}
			return badge;
		}
	}
}
