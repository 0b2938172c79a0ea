using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WELRENIX.GameData.Crypto
{
	/// <summary>
	/// A class to decrypt files encrypted to be read by Decrypter.
	/// </summary>
	public class Decrypter
	{
        #region Methods (2) 

        // Public Methods (2) 

        /// <summary>
        /// Decrypts the contents of a FileStream (given in as the only field).
        /// See the readme file for information on encrypting files to be read by this
        /// class.
        /// <para>
        /// Returns the decrypted contents of the file in a MemoryStream to be read.
        /// </para>
        /// </summary>
        public static MemoryStream Decrypt(FileStream stream, bool base64 = true)
        {
            // Get the transform for AES decryption
            ICryptoTransform transform = getTransform();

            // Read the contents of the FileStream into a byte array
            // to be transformed.
            byte[] _content = new byte[stream.Length];
            // The whole file is read into one array, so its length must fit in an Int32.
            stream.Read(_content, 0, (Int32)stream.Length);
            // Transform the array to be decrypted and close the FileStream
            byte[] output = transform.TransformFinalBlock(_content, 0, _content.Length);
            // Closes the caller's FileStream, which must not be used after this returns.
            stream.Close();
            // Return the finished result in a MemoryStream
            return new MemoryStream(output);
        }

        /// <summary>
        /// Decrypt the given string.
        /// </summary>
        public static string Decrypt(string base64String)
        {
            ICryptoTransform transform = getTransform();

            // Throws FormatException when the input is not valid base64, and the plaintext is read
            // as UTF-8.
            byte[] _input = Convert.FromBase64String(base64String);
            // Throws CryptographicException when the input is not made of whole 16-byte blocks or
            // the padding does not check out.
            byte[] output = transform.TransformFinalBlock(_input, 0, _input.Length);

            return Encoding.UTF8.GetString(output);
        }

        #endregion Methods 

        #region Singleton (1) 

        /// <summary>
        /// Gets the AES decryptor transform.
        /// </summary>
        private static ICryptoTransform getTransform()
        {
            // Get the Encrypter's key
            var shh = Encoding.UTF8.GetBytes(Key._256);

            // AES cypto transformation setup
            RijndaelManaged myRijndael = new RijndaelManaged();
            // The UTF-8 bytes of Key._256 must be 16, 24 or 32 long, or this setter throws.
            myRijndael.Key = shh;
            // ECB takes no IV, so each 16-byte block decrypts on its own and only the key has to
            // match the encrypting side.
            myRijndael.Mode = CipherMode.ECB;
            myRijndael.Padding = PaddingMode.PKCS7;

            return myRijndael.CreateDecryptor();
        }

        #endregion Singleton 
    }
}
