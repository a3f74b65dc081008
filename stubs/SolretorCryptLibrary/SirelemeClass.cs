// Stand-in for the maker's encryption library, which cannot be had here. It does real AES and MD5
// work through System.Security.Cryptography in a design of its own: the key text is hashed with
// SHA-256 into the AES key, a random IV leads the cipher text, and the text side is UTF-8 (UTF-16
// for Unicode). Text encrypted by the maker's library does not decrypt here.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SolretorCryptLibrary
{
    public class SirelemeClass
    {
        public enum Algorithm { Rijndael, RijndaelManaged, MD5 }

        public enum EncodingType { HexString, Base64, Utf8, Unicode }

        public static string Sifrele(string text, string key, Algorithm algorithm, EncodingType encodingType)
        {
            using (RijndaelManaged aes = NewAes(key, algorithm))
            {
                aes.GenerateIV();
                byte[] plain = TextEncoding(encodingType).GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return ToText(aes.IV.Concat(cipher).ToArray(), encodingType);
            }
        }

        public static string Sifrecoz(string text, string key, Algorithm algorithm, EncodingType encodingType)
        {
            byte[] data = FromText(text, encodingType);
            using (RijndaelManaged aes = NewAes(key, algorithm))
            {
                aes.IV = data.Take(16).ToArray();
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
                return TextEncoding(encodingType).GetString(plain);
            }
        }

        /// <summary>HMAC-MD5 of the text under the key, as lower-case hex.</summary>
        public static string GenerateHash(string text, string key, Algorithm algorithm, EncodingType encodingType)
        {
            if (algorithm != Algorithm.MD5) throw new NotSupportedException(algorithm + " bir özet algoritması değil");
            using (HMACMD5 hmac = new HMACMD5(TextEncoding(encodingType).GetBytes(key)))
            {
                return ToText(hmac.ComputeHash(TextEncoding(encodingType).GetBytes(text)), EncodingType.HexString);
            }
        }

        private static RijndaelManaged NewAes(string key, Algorithm algorithm)
        {
            if (algorithm == Algorithm.MD5) throw new NotSupportedException("MD5 ile şifrelenmez");
            RijndaelManaged aes = new RijndaelManaged { BlockSize = 128, KeySize = 256, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
            using (SHA256 sha = SHA256.Create()) aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            return aes;
        }

        private static Encoding TextEncoding(EncodingType encodingType)
        {
            return encodingType == EncodingType.Unicode ? Encoding.Unicode : Encoding.UTF8;
        }

        private static string ToText(byte[] data, EncodingType encodingType)
        {
            return encodingType == EncodingType.HexString ? string.Concat(data.Select(b => b.ToString("x2"))) : Convert.ToBase64String(data);
        }

        private static byte[] FromText(string text, EncodingType encodingType)
        {
            if (encodingType != EncodingType.HexString) return Convert.FromBase64String(text);
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
