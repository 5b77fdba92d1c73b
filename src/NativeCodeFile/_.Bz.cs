/*
 * Loads one byte table from an embedded manifest resource and serves typed reads from it at fixed
 * byte offsets. Other code uses these reads to fetch numeric constants. The static constructor
 * builds the resource name by Base64-decoding a literal and reading the bytes as UTF-8, then gives
 * the resource stream to ResourceDecoder.Decode. Every accessor reads that one shared table.
 */
using System.Text;
using Selnevo.Core.Client;

namespace NativeCodeFile
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}

namespace NativeCodeFile
{
    internal sealed class EncryptedConstants
    {
        internal static byte[] data;

        static EncryptedConstants()
        {
            if (data == null)
            {
                string text = "QXNzZW1ibHktQ1NoYXJwJQ==";

                byte[] array = System.Convert.FromBase64String(text);
                text = Encoding.UTF8.GetString(array, 0, array.Length);

                System.IO.Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(text);
                data = ResourceDecoder.Decode(97L, manifestResourceStream);
            }
        }

        /// <summary>
        /// Reads four bytes in the machine's byte order, as the other readers do, and throws if too
        /// few bytes remain after offset.
        /// </summary>
        internal static int GetInt32(int offset)
        {
            return System.BitConverter.ToInt32(data, offset);
        }

        internal static long GetInt64(int offset)
        {
            return System.BitConverter.ToInt64(data, offset);
        }

        internal static float GetSingle(int offset)
        {
            return System.BitConverter.ToSingle(data, offset);
        }

        internal static double GetDouble(int offset)
        {
            return System.BitConverter.ToDouble(data, offset);
        }

        internal static void CopyArray(System.Array array, int offset)
        {
            int num = 0;
            // Length prefix: a clear top bit means one byte holding 0 to 127. Top bits 10 mean two
            // bytes with the top bit masked, so 0x81 0x02 gives (1 << 8) | 2 = 258. Any other
            // prefix is four bytes with the top two bits masked.
            if ((data[offset] & 128) == 0)
            {
                num = data[offset];
                offset++;
            }
            else if ((data[offset] & 64) == 0)
            {
                num = (data[offset] & -129) << 8;
                num |= data[offset + 1];
                offset += 2;
            }
            else
            {
                num = (data[offset] & -193) << 24;
                num |= data[offset + 1] << 16;
                num |= data[offset + 2] << 8;
                num |= data[offset + 3];
                offset += 4;
            }

            if (num < 1)
            {
                return;
            }

            // The length counts bytes, not elements, and copying always starts at index 0 of
            // array.
            System.Buffer.BlockCopy(data, offset, array, 0, num);
        }
    }
}
