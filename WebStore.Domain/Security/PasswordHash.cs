/*
 * Turns a password into a storable string and checks a password against one. Create lets
 * Rfc2898DeriveBytes draw a random salt, derives a PBKDF2 key, and base64-encodes the salt
 * followed by the key. Verify reads the salt back from the same offset and derives the key again
 * with the same iteration count.
 */
using System;
using System.Security.Cryptography;

namespace WebStore.Domain.Security
{
    /// <summary>
    /// Salted PBKDF2 hashes of passwords, as User.Password holds them: salt, then hash, in base64.
    /// </summary>
    public static class PasswordHash
    {
        private const int SaltSize = 16;
        private const int HashSize = 32;
        private const int Iterations = 10000;

        public static string Create(string password)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
            {
                var bytes = new byte[SaltSize + HashSize];
                pbkdf2.Salt.CopyTo(bytes, 0);
                pbkdf2.GetBytes(HashSize).CopyTo(bytes, SaltSize);
                return Convert.ToBase64String(bytes);
            }
        }

        public static bool Verify(string password, string hash)
        {
            // 16 + 32 = 48 bytes always encode to 64 base64 characters, so any other length is
            // rejected before decoding.
            if (hash == null || hash.Length != (SaltSize + HashSize) / 3 * 4)
                return false;

            var bytes = Convert.FromBase64String(hash);
            var salt = new byte[SaltSize];
            Array.Copy(bytes, salt, SaltSize);
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                var expected = pbkdf2.GetBytes(HashSize);
                // Every byte is compared rather than stopping at the first mismatch, so the
                // running time does not depend on where the keys differ.
                var difference = 0;
                for (var i = 0; i < HashSize; i++)
                    difference |= expected[i] ^ bytes[SaltSize + i];
                return difference == 0;
            }
        }
    }
}
