/*
 * Writes an A4 PDF with iTextSharp, with everything in 10-point Courier. It has two centred
 * heading lines, each followed by a blank line, and then the receipt text as one justified
 * paragraph. The caller supplies the finished text, and this class only lays it out. The file at
 * the given path is created or overwritten.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;

namespace ZenmeLix.Transmissor
{
    internal class GeradorArquivoComprovanteEntrega
    {
        public void SalvarArquivo(string caminhoArquivo, string textoComprovanteEntrega)
        {
            // The using blocks dispose the writer, then the stream, then the document, which is
            // the reverse of the order they were created.
            using (var documento = new Document(PageSize.A4))
            {
                using (var stream = new FileStream(caminhoArquivo, FileMode.Create))
                {
                    using (var escritor = PdfWriter.GetInstance(documento, stream))
                    {
                        // Margins are in points (1/72 inch): 60 left and right, 80 top and bottom.
                        // They and the creation date are set before Open so that they apply from
                        // the first page.
                        documento.SetMargins(60, 60, 80, 80);

                        documento.AddCreationDate();

                        documento.Open();

                        var paragrafo1 = new Paragraph(String.Empty, new Font(Font.FontFamily.COURIER, 10.0F));
                        paragrafo1.Alignment = Element.ALIGN_CENTER;
                        paragrafo1.Add("NORVIVAN - Órgão Exemplo de Pesquisas");
                        documento.Add(paragrafo1);

                        documento.Add(new Chunk(Environment.NewLine));

                        var paragrafo2 = new Paragraph(String.Empty, new Font(Font.FontFamily.COURIER, 10.0F));
                        paragrafo2.Alignment = Element.ALIGN_CENTER;
                        paragrafo2.Add("Recibo de Entrega do Questionário");
                        documento.Add(paragrafo2);

                        documento.Add(new Chunk(Environment.NewLine));

                        var paragrafo3 = new Paragraph(String.Empty, new Font(Font.FontFamily.COURIER, 10.0F));
                        paragrafo3.Alignment = Element.ALIGN_JUSTIFIED;
                        paragrafo3.Add(textoComprovanteEntrega);
                        documento.Add(paragrafo3);

                        // Close writes out the last page while the writer and FileStream are still
                        // open. Closing only after disposal would leave an incomplete file.
                        documento.Close();
                    }
                }
            }
        }
    }
}
