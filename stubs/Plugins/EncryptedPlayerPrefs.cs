// Stand-in of the EncryptedPlayerPrefs plugin (not the real one): keys are hashed and values AES-encrypted into UnityEngine.PlayerPrefs.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    // Salt mixed into every key name before hashing.
    public static string KeySalt = "VoxelFlyPrefs";

    // Fixed internal AES key (256 bit), derived once from a pass phrase.
    static readonly byte[] aesKey = SHA256.HashData(Encoding.UTF8.GetBytes("EncryptedPlayerPrefs stand-in key"));

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        string text = Read(key);
        int value;
        if (text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            return value;
        return defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static float GetFloat(string key)
    {
        return GetFloat(key, 0f);
    }

    public static float GetFloat(string key, float defaultValue)
    {
        string text = Read(key);
        float value;
        if (text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            return value;
        return defaultValue;
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(HashKey(key), Encrypt(value ?? string.Empty));
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(HashKey(key));
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(HashKey(key));
    }

    // The PlayerPrefs key under which a key's value is stored: MD5 hex of key + salt.
    public static string HashKey(string key)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key + KeySalt));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    // Decrypted text of a key, or null when it is missing or does not decrypt.
    static string Read(string key)
    {
        string hashed = HashKey(key);
        if (!PlayerPrefs.HasKey(hashed))
            return null;
        return Decrypt(PlayerPrefs.GetString(hashed));
    }

    // AES-CBC with a random IV; stored as base64 of IV + cipher text.
    static string Encrypt(string plain)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = aesKey;
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), aes.IV);
            byte[] all = new byte[aes.IV.Length + cipher.Length];
            Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
            Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
            return Convert.ToBase64String(all);
        }
    }

    static string Decrypt(string stored)
    {
        if (string.IsNullOrEmpty(stored))
            return null;
        try
        {
            byte[] all = Convert.FromBase64String(stored);
            if (all.Length < 32)
                return null;
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, 16);
                byte[] cipher = new byte[all.Length - 16];
                Buffer.BlockCopy(all, 16, cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv));
            }
        }
        catch (FormatException)
        {
            return null;
        }
        catch (CryptographicException)
        {
            return null;
        }
    }
}
