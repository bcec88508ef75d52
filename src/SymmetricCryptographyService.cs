/*
 * Encrypts and decrypts with any symmetric algorithm type that has a parameterless constructor.
 * Both key and IV are derived from a key string. All four public methods feed Transform. The
 * string overloads convert text to UTF-8 and exchange the ciphertext as Base64, while the stream
 * overloads only reject null streams. Each call creates a fresh algorithm instance, so calls share
 * nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ZenmeLix.Transmissor
{
    public class SymmetricCryptographyService<T> where T : SymmetricAlgorithm, new ()
    {
        #region Private methods

        private void Transform(Stream inputStream, Stream outputStream, string key, CryptographyMode mode)
        {
            // A null or empty key is rejected before any stream is read.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid parameter.", "key");
            }

            using (var algorithm = new T())
            {
                // The key string's ASCII bytes are used as the key, so its length must be one the
                // algorithm accepts (16, 24 or 32 characters for AES) or the Key setter throws.
                // Non-ASCII characters become '?' bytes.
                var keyArray = Encoding.ASCII.GetBytes(key);
                algorithm.Key = keyArray;
                // The IV is the first BlockSize/8 key bytes; for AES's 128-bit block that is the
                // first 16 bytes.
                algorithm.IV = keyArray.Take(algorithm.BlockSize / 8).ToArray();

                if (mode == CryptographyMode.Encrypt)
                {
                    var encryptor = algorithm.CreateEncryptor();

                    // Disposing the CryptoStream writes the final padded block and also closes
                    // outputStream.
                    using (var cryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
                    {
                        inputStream.CopyTo(cryptoStream);
                    }
                }
                else
                {
                    var decryptor = algorithm.CreateDecryptor();

                    // The read-mode CryptoStream strips padding from inputStream. A wrong key or
                    // damaged data usually surfaces here as a CryptographicException.
                    using (var cryptoStream = new CryptoStream(inputStream, decryptor, CryptoStreamMode.Read))
                    {
                        cryptoStream.CopyTo(outputStream);
                    }
                }
            }
        }

        #endregion

        #region Public methods

        public string Encrypt(string text, string key)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // Text is encoded as UTF-8, matching the decoding in Decrypt, so non-ASCII characters
            // survive a round trip.
            var unicode = new UTF8Encoding();
            var textStream = new MemoryStream(unicode.GetBytes(text));
            var memoryStream = new MemoryStream();

            this.Transform(textStream, memoryStream, key, CryptographyMode.Encrypt);

            textStream.Close();

            // ToArray still works after Transform has closed memoryStream.
            var encryptedArray = memoryStream.ToArray();

            memoryStream.Close();

            // This Base64 string is the input format Decrypt(string, string) expects.
            return Convert.ToBase64String(encryptedArray);
        }

        public string Decrypt(string text, string key)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // Input that is not valid Base64 throws FormatException before any decryption.
            var encryptedArray = Convert.FromBase64String(text);
            var encryptedStream = new MemoryStream(encryptedArray);
            var memoryStream = new MemoryStream();

            Transform(encryptedStream, memoryStream, key, CryptographyMode.Decrypt);

            encryptedStream.Close();

            var array = memoryStream.ToArray();

            memoryStream.Close();
            var unicode = new UTF8Encoding();
            return unicode.GetString(array);
        }

        /// <summary>
        /// Reads inputStream from its current position. outputStream is closed when this returns.
        /// </summary>
        public void Encrypt(Stream inputStream, Stream outputStream, string key)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }

            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            this.Transform(inputStream, outputStream, key, CryptographyMode.Encrypt);
        }

        /// <summary>
        /// Here the read-mode CryptoStream closes inputStream, and outputStream stays open.
        /// </summary>
        public void Decrypt(Stream inputStream, Stream outputStream, string key)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }

            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            this.Transform(inputStream, outputStream, key, CryptographyMode.Decrypt);
        }

        #endregion
    }
}
