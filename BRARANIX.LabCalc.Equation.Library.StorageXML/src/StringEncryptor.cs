/*
 * Encrypts text with AES using a key derived by PBKDF2 from a fixed passphrase and a random salt,
 * and reverses the process. The output is Base64 of a 16-byte salt, a 16-byte IV and the
 * ciphertext. DecryptStringFromBase64 reads the same layout and derives the key again from the
 * stored salt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
  public class StringEncryptor
  {
    // Ключ для шифрования
    private static readonly string ProtectedKey = "ENCRYPTION_KEY_PLACEHOLDER";

    // Метод для шифрования строки
    public static string EncryptStringToBase64(string plainText)
    {
      // A new salt on every call makes each output differ even for the same text.
      byte[] salt = GenerateRandomBytes(16); // Генерация случайной соли
      byte[] encryptedData;

      using (Aes aesAlg = Aes.Create())
      {
        // The 100000 iterations and the 32-byte key must match in both methods, otherwise
        // decryption derives a different key.
        Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(ProtectedKey, salt, 100000);
        aesAlg.Key = keyDerivation.GetBytes(32); // Генерация ключа на основе PBKDF2
        aesAlg.IV = keyDerivation.GetBytes(16);  // Генерация вектора инициализации на основе PBKDF2

        using (MemoryStream msEncrypt = new MemoryStream())
        {
          // Записываем соль в поток перед записью зашифрованных данных
          msEncrypt.Write(salt, 0, salt.Length);
          // The IV is stored so that decryption can read it instead of deriving it.
          msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);

          using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, aesAlg.CreateEncryptor(), CryptoStreamMode.Write))
          using (StreamWriter swEncrypt = new StreamWriter(csEncrypt, Encoding.UTF8))
          {
            // Disposing the writers before ToArray flushes the final padded block into the stream.
            swEncrypt.Write(plainText);
          }

          encryptedData = msEncrypt.ToArray();
        }
      }

      return Convert.ToBase64String(encryptedData);
    }

    // Метод для расшифровки строки
    public static string DecryptStringFromBase64(string base64CipherText)
    {
      byte[] cipherData = Convert.FromBase64String(base64CipherText);
      byte[] salt = new byte[16]; // Соль - 16 байт
      byte[] iv = new byte[16];   // Вектор инициализации - 16 байт
      // Input shorter than 32 bytes makes Array.Copy throw.
      Array.Copy(cipherData, 0, salt, 0, 16);
      Array.Copy(cipherData, 16, iv, 0, 16);

      using (Aes aesAlg = Aes.Create())
      {
        Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(ProtectedKey, salt, 100000);
        aesAlg.Key = keyDerivation.GetBytes(32); // Генерация ключа на основе PBKDF2
        aesAlg.IV = iv; // Вектор инициализации

        // Skips the 32-byte header so that only the ciphertext is decrypted.
        using (MemoryStream msDecrypt = new MemoryStream(cipherData, 32, cipherData.Length - 32))
        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, aesAlg.CreateDecryptor(), CryptoStreamMode.Read))
        using (StreamReader srDecrypt = new StreamReader(csDecrypt, Encoding.UTF8))
        {
          return srDecrypt.ReadToEnd();
        }
      }
    }

    // Генерация случайных байтов
    private static byte[] GenerateRandomBytes(int length)
    {
      byte[] randomBytes = new byte[length];
      using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
      {
        rng.GetBytes(randomBytes);
      }
      return randomBytes;
    }
  }
}
