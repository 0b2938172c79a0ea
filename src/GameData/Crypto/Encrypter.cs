/*
 * Encrypts bytes with Rijndael in ECB mode and PKCS7 padding under the key string from Key._256,
 * and returns the ciphertext as Base64. The bytes are either read whole from a file or passed in.
 * Both overloads set up the cipher the same way, so equal input bytes give equal output.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace WELRENIX.GameData.Crypto
{
    public class Encrypter
    {
		/// <summary>
		/// Encrypts the content of a file with the application key
		/// and returns the result as a Base64 string.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string Encrypt(string path)
		{
			using (FileStream i_stream = new FileStream(path, FileMode.Open))
			{
				byte[] i_bytes = new byte[i_stream.Length];
				i_stream.Read(i_bytes, 0, (int)i_stream.Length);

				// The key bytes are the UTF-8 encoding of the key string. RijndaelManaged accepts
				// only 16, 24 or 32 key bytes; any other length makes setting Key throw.
				byte[] salt = Encoding.UTF8.GetBytes(Key._256);
				RijndaelManaged encrypt = new RijndaelManaged();
				encrypt.Key = salt;
				encrypt.Mode = CipherMode.ECB;
				encrypt.Padding = PaddingMode.PKCS7;

				ICryptoTransform encryptor = encrypt.CreateEncryptor();
				// PKCS7 pads to whole 16-byte blocks: 20 input bytes give 32, 32 give 48, and an
				// empty file gives 16.
				var o_bytes = encryptor.TransformFinalBlock(i_bytes, 0, i_bytes.Length);
				i_stream.Close();

				return System.Convert.ToBase64String(o_bytes, 0, o_bytes.Length);
			}
		}
		
		public static string Encrypt(byte[] content)
		{
			byte[] salt = Encoding.UTF8.GetBytes(Key._256);
            RijndaelManaged encrypt = new RijndaelManaged();
            encrypt.Key = salt;
            encrypt.Mode = CipherMode.ECB;
            encrypt.Padding = PaddingMode.PKCS7;

            ICryptoTransform encryptor = encrypt.CreateEncryptor();
			var o_bytes = encryptor.TransformFinalBlock(content, 0, content.Length);
			
			return System.Convert.ToBase64String(o_bytes, 0, o_bytes.Length);
		}		
    }
}
