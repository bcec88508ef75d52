/*
 * Round-trips text and streams through the symmetric service with AesManaged and a fixed
 * 16-character key. Each ciphertext must differ from its input and decrypt back to it. An empty
 * key and a null text or stream must raise argument exceptions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace ZenmeLix.Transmissor.Tests
{
    public class SymmetricCryptographyServiceTests
    {
        private const string Chave = "0123456789abcdef";

        private readonly SymmetricCryptographyService<AesManaged> servico = new SymmetricCryptographyService<AesManaged>();

        [Fact]
        public void TextoEFluxoVoltamAoOriginal()
        {
            var cifrado = servico.Encrypt("http://localhost:5080/api/transmissao", Chave);
            // Guards against Encrypt handing its input back unchanged.
            Assert.NotEqual("http://localhost:5080/api/transmissao", cifrado);
            Assert.Equal("http://localhost:5080/api/transmissao", servico.Decrypt(cifrado, Chave));
            // The accented text checks that non-ASCII characters survive the round trip.
            Assert.Equal("Pesquisa Anual de Comércio", servico.Decrypt(servico.Encrypt("Pesquisa Anual de Comércio", Chave), Chave));

            var cifradoFluxo = new MemoryStream();
            servico.Encrypt(new MemoryStream(Encoding.ASCII.GetBytes("pacote")), cifradoFluxo, Chave);
            var decifrado = new MemoryStream();
            // Copies the ciphertext into a fresh stream, so decryption reads from position zero
            // and not from the end of the written stream.
            servico.Decrypt(new MemoryStream(cifradoFluxo.ToArray()), decifrado, Chave);
            Assert.Equal("pacote", Encoding.ASCII.GetString(decifrado.ToArray()));
        }

        [Fact]
        public void RecusaChaveVaziaETextoOuFluxoNulo()
        {
            // An empty key must be rejected with ArgumentException, not a cryptographic error.
            Assert.Throws<ArgumentException>(() => servico.Decrypt("QlWSEnq8u/4i09doeyubqg==", ""));
            // The cast selects the string overload of Encrypt for the null argument.
            Assert.Throws<ArgumentNullException>(() => servico.Encrypt((string)null, Chave));
            Assert.Throws<ArgumentNullException>(() => servico.Decrypt(null, new MemoryStream(), Chave));
        }
    }
}
