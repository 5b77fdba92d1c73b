/*
 * Static forwarders that read values from NativeCodeFile.EncryptedConstants by offset, under
 * several names, so callers with different naming conventions all read one table. Each member is a
 * single call that adds no caching or checking of its own.
 */
namespace App.Battle2
{
	/// <summary>
	/// Other names for the hidden constant table (NativeCodeFile.EncryptedConstants).
	/// </summary>
	internal static class ConstLookup
	{
		internal static int C(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static int GetInt(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		/// <summary>
		/// C, GetInt and GetRaw give identical results for the same offset.
		/// </summary>
		internal static int GetRaw(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float csv(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
		internal static float GetFloat(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
		/// <summary>
		/// Only ConstLookup reads doubles; ConstantTable has no double reader.
		/// </summary>
		internal static double GetDouble(int offset) => NativeCodeFile.EncryptedConstants.GetDouble(offset);
	}

	internal static class ConstantTable
	{
		internal static int C(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static int GetInt(int offset) => NativeCodeFile.EncryptedConstants.GetInt32(offset);
		internal static float csv(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
		internal static float GetFloat(int offset) => NativeCodeFile.EncryptedConstants.GetSingle(offset);
	}
}
