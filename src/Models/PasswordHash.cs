/*
 * Hash draws a fresh random 16-byte salt for each password, derives a 32-byte key with 10000
 * iterations, and writes the count and salt beside the key. Verify reads the count and salt back
 * out of the stored string and derives again with them, so each string carries its own iteration
 * count. A string made with another count, such as the 1000 the tests store, still verifies. Both
 * methods share Derive, so the hash function and key length stay the same for storing and
 * checking.
 */
using System;
using System.Security.Cryptography;

namespace EADWebTeacherFacilitationSystem.Models
{
    // The users' passwords are stored as salted PBKDF2 (SHA-256) hashes: "iterations.salt.hash", in base64.
    public static class PasswordHash
    {
        public static string Hash(string password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return 10000 + "." + Convert.ToBase64String(salt) + "." + Convert.ToBase64String(Derive(password, salt, 10000));
        }

        public static bool Verify(string password, string stored)
        {
            string[] parts = (stored ?? "").Split('.');
            // A null or empty stored value splits into one part and fails here, before any
            // parsing.
            if (parts.Length != 3)
            {
                return false;
            }
            byte[] expected = Convert.FromBase64String(parts[2]);
            byte[] actual = Derive(password, Convert.FromBase64String(parts[1]), int.Parse(parts[0]));
            // Starting from the length difference and OR-ing in each byte difference, the loop
            // reads every shared byte without stopping early; a mismatch anywhere leaves the
            // result nonzero.
            int difference = expected.Length ^ actual.Length;
            for (int i = 0; i < expected.Length && i < actual.Length; i++)
            {
                difference |= expected[i] ^ actual[i];
            }
            return difference == 0;
        }

        static byte[] Derive(string password, byte[] salt, int iterations)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password ?? "", salt, iterations, HashAlgorithmName.SHA256))
            {
                return pbkdf2.GetBytes(32);
            }
        }
    }
}
