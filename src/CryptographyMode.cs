/*
 * Chooses the direction of SymmetricCryptographyService.Transform: encrypt through a write-mode
 * stream, or decrypt through a read-mode stream.
 */
using System.Security.Cryptography;

namespace ZenmeLix.Transmissor
{
    internal enum CryptographyMode
    {
        Encrypt,

        Decrypt
    }
}
