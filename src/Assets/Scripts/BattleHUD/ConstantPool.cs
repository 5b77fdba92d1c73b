namespace Assets.Scripts.BattleHUD
{
	/// <summary>
	/// Other names for the hidden tables: constants (NativeCodeFile.EncryptedConstants) and strings
	/// (App.Battle2.ResourceText).
	/// </summary>
	internal static class ConstantPool
	{
		internal static int Int(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float Float(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
	}

	internal static class StringPool
	{
		internal static string Get(int offset) => App.Battle2.ResourceText.ReadString(offset);
	}
}
