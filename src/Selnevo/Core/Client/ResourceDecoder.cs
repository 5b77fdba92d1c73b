namespace Selnevo.Core.Client
{
	/// <summary>
	/// Another name for App.Battle2.ResourceStreamReader.
	/// </summary>
	internal static class ResourceDecoder
	{
		internal static byte[] Decode(long seed, System.IO.Stream stream) => App.Battle2.ResourceStreamReader.ReadResourceBytes(seed, stream);
	}
}
