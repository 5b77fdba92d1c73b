namespace Alexandria.game.addin
{
	/// <summary>
	/// Other names for the hidden tables: constants (NativeCodeFile.EncryptedConstants) and strings
	/// (App.Battle2.ResourceText).
	/// </summary>
	internal static class Consts
	{
		internal static int Int(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float Float(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
	}

	internal static class Strings
	{
		internal static string Get(int offset) => App.Battle2.ResourceText.ReadString(offset);
	}
}
