/*
 * Checks the delivery receipt as text and as a PDF. A shared sample receipt is converted to text
 * and checked for the survey's full name, the formatted CNPJ and the UL list. The same text is
 * then written to a temporary PDF and read back with PdfPig.
 */
using System;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using Xunit;

namespace ZenmeLix.Transmissor.Tests
{
    public class ComprovanteEntregaTests
    {
        /// <summary>
        /// The ULs mix a 14-digit CNPJ, expected as 12.345.678/0002-76, and the short "123",
        /// expected to pass through unformatted.
        /// </summary>
        private static readonly ComprovanteEntrega Comprovante = new ComprovanteEntrega
        {
            Pesquisa = "PIAXX",
            CNPJ = "12345678000195",
            Razao = "Indústria Exemplo S.A.",
            Ano = "2025",
            ULs = new[] { "12345678000276", "123" },
            Mensagem = "Questionário recebido."
        };

        [Fact]
        public void ConverterComprovanteFormataCnpjsEListaULs()
        {
            var texto = new GerenciadorComprovanteEntrega().ConverterComprovante(Comprovante);

            // The code PIAXX must come out as its full survey name, and the 14 digits as the
            // dotted CNPJ mask.
            Assert.StartsWith("Pesquisa: PIA-Empresa - Pesquisa Industrial Anual - Empresa" + Environment.NewLine + "CNPJ: 12.345.678/0001-95", texto);
            Assert.Contains("ULs:" + Environment.NewLine + "12.345.678/0002-76" + Environment.NewLine + "123" + Environment.NewLine, texto);
            Assert.EndsWith("Questionário recebido.", texto);
            // A receipt with no ULs at all must produce no ULs heading.
            Assert.DoesNotContain("ULs:", new GerenciadorComprovanteEntrega().ConverterComprovante(new ComprovanteEntrega { Pesquisa = "PACXX" }));
        }

        [Fact]
        public void SalvarArquivoEscreveOPdfDoRecibo()
        {
            var caminho = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            var texto = new GerenciadorComprovanteEntrega().ConverterComprovante(Comprovante);
            new GeradorArquivoComprovanteEntrega().SalvarArquivo(caminho, texto);

            using (var pdf = PdfDocument.Open(caminho))
            {
                // Joins the text of every page, so each phrase is searched for across the whole
                // document rather than on one page.
                var linhas = string.Join(" ", pdf.GetPages().Select(p => p.Text));
                // The agency name and title are not in the converted text, so they prove the PDF
                // generator adds its own heading.
                Assert.Contains("NORVIVAN - Órgão Exemplo de Pesquisas", linhas);
                Assert.Contains("Recibo de Entrega do Questionário", linhas);
                Assert.Contains("CNPJ: 12.345.678/0001-95", linhas);
                Assert.Contains("Questionário recebido.", linhas);
            }
            File.Delete(caminho);
        }
    }
}
