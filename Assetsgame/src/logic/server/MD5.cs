/*
 * Hashes the UTF-8 bytes of a string with the framework MD5 and returns the 16-byte digest as 32
 * lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace Assets.game.logic.server {
    internal static class MD5 {
        public static string Calculate (string input) {
            using var md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);
            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++) {
                // "x2" pads each byte to two digits, so 0x0a becomes "0a" and every digest has the
                // same length.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
