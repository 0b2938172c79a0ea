/*
 * Holds the string whose UTF-8 bytes Encrypter uses as the cipher key.
 */
namespace WELRENIX.GameData.Crypto
{
    class Key
    {
        internal static string _256
        {
            get
            {
                return "YOUR-32-CHARACTER-ENCRYPTION-KEY";
            }
        }
    }
}
