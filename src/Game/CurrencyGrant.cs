namespace GameData
{
	/// <summary>
	/// Plain data holder with public fields; nothing checks Amount or Reference.
	/// </summary>
	public sealed class CurrencyGrant
	{
		public enum EReason
		{
			Gift,
			Purchase,
			SpecialOffer
		}
		public CurrencyGrant.EReason Reason;
		public int Amount;
		public ECurrency Currency;
		public string Reference;

		// The obfuscated copy (A.DJ) names the reason C.
	}
}
