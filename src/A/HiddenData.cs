/*
 * Gives short static names to reads from two shared tables by integer offset. XQ, YV, HY and KV
 * forward to NativeCodeFile.EncryptedConstants for integers, floats, doubles and array fills. WQ,
 * XV and GY forward to App.Battle2.ResourceText.ReadString for strings. None of the classes keeps
 * state: each call passes its offset straight through, so aliases of the same reader on the same
 * table return the same value for the same offset.
 */
namespace A
{
	/// <summary>
	/// Other names for the hidden constant table (NativeCodeFile.EncryptedConstants).
	/// </summary>
	internal static class XQ
	{
		/// <summary>
		/// Returns the 32-bit integer the constant table holds at offset; YV.A, HY.A and KV.A make
		/// the same call.
		/// </summary>
		internal static int C(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		/// <summary>
		/// Fills the array the caller passes, starting at offset, and returns nothing, so the
		/// caller reads the values from its own array afterwards; typed as System.Array, it takes
		/// an array of any element type.
		/// </summary>
		internal static void C(System.Array array, int offset) => NativeCodeFile.EncryptedConstants.CopyArray(array, offset);
		/// <summary>
		/// Single-precision read at offset, the same call that YV.cex, HY.cpa and KV.bxo make.
		/// </summary>
		internal static float csv(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
		/// <summary>
		/// Double-precision read; among these classes only XQ offers one.
		/// </summary>
		internal static double csw(int offset) => NativeCodeFile.EncryptedConstants.GetDouble(offset);
	}

	/// <summary>
	/// YV, HY and KV each expose only the integer and float readers of the constant table and
	/// differ only in the float reader's name, so code can switch from one class to another without
	/// changing the values it gets.
	/// </summary>
	internal static class YV
	{
		internal static int A(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float cex(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
	}

	internal static class HY
	{
		internal static int A(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float cpa(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
	}

	internal static class KV
	{
		internal static int A(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float bxo(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
	}

	/// <summary>
	/// Other names for the hidden string table (App.Battle2.ResourceText). The named members stand
	/// for hidden strings whose offsets are not in the code; they read back blank like every
	/// string of the blank placeholder.
	/// </summary>
	internal static class WQ
	{
		/// <summary>
		/// Reads the string the resource text table holds at offset; XV.A and GY.A make the same
		/// call.
		/// </summary>
		internal static string C(int offset) => App.Battle2.ResourceText.ReadString(offset);

		/// <summary>
		/// Unlike C, these properties take no offset and never call the resource table, so their
		/// values do not change with the table's contents.
		/// </summary>
		internal static string ChaosOnePanel => string.Empty;
		internal static string ChaosTwoPanel => string.Empty;
		internal static string ChaosThreePanel => string.Empty;
		internal static string ChaosFourPanel => string.Empty;
		internal static string ChaosFivePanel => string.Empty;
		internal static string ChaosSixPanel => string.Empty;
		internal static string ChaosSevenPanel => string.Empty;
		internal static string ChaosEightPanel => string.Empty;
		internal static string ChaosNinePanel => string.Empty;
		internal static string ChaosTenPanel => string.Empty;
		internal static string ChaosElevenPanel => string.Empty;
		internal static string ChaosTwelvePanel => string.Empty;
		internal static string ChaosThirteenPanel => string.Empty;
		internal static string ChaosFourteenPanel => string.Empty;
		internal static string ChaosFifteenPanel => string.Empty;
		internal static string ChaosSixteenPanel => string.Empty;
		internal static string ChaosSeventeenPanel => string.Empty;
		internal static string ChaosEighteenPanel => string.Empty;
		internal static string ChaosNineteenPanel => string.Empty;
		internal static string ChaosTwentyPanel => string.Empty;
		internal static string OrderOnePanel => string.Empty;
		internal static string OrderTwoPanel => string.Empty;
		internal static string OrderThreePanel => string.Empty;
		internal static string OrderFourPanel => string.Empty;
		internal static string OrderFivePanel => string.Empty;
		internal static string OrderSixPanel => string.Empty;
		internal static string OrderSevenPanel => string.Empty;
		internal static string OrderEightPanel => string.Empty;
		internal static string OrderNinePanel => string.Empty;
		internal static string OrderTenPanel => string.Empty;
		internal static string OrderElevenPanel => string.Empty;
		internal static string OrderTwelvePanel => string.Empty;
		internal static string OrderThirteenPanel => string.Empty;
		internal static string OrderFourteenPanel => string.Empty;
		internal static string OrderFifteenPanel => string.Empty;
		internal static string OrderSixteenPanel => string.Empty;
		internal static string OrderSeventeenPanel => string.Empty;
		internal static string OrderEighteenPanel => string.Empty;
		internal static string OrderNineteenPanel => string.Empty;
		internal static string OrderTwentyPanel => string.Empty;
		internal static string Connected => string.Empty;
		internal static string CurrencySign => string.Empty;
		internal static string LoginPanelDiamonds => string.Empty;
		internal static string LoginPanelExtraFacebook => string.Empty;
		internal static string LoginPanelGold => string.Empty;
		internal static string LoginPanelInfo => string.Empty;
		internal static string LoginPanelShield => string.Empty;
		internal static string MissionOnScreenTitle => string.Empty;
		internal static string Promote => string.Empty;
		internal static string SpecialOfferMessage => string.Empty;
		internal static string SpecialOfferScreenTitle => string.Empty;
		internal static string SwitchOn => string.Empty;
	}

	/// <summary>
	/// XV and GY each hold only the offset-based string reader, under the name A.
	/// </summary>
	internal static class XV
	{
		internal static string A(int offset) => App.Battle2.ResourceText.ReadString(offset);
	}

	internal static class GY
	{
		internal static string A(int offset) => App.Battle2.ResourceText.ReadString(offset);
	}
}
