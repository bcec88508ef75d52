/*
 * Fetches a questionnaire delivery receipt from a web API and lets the user save it as a PDF.
 * RecuperarComprovante decrypts the API address from app settings and posts the query.
 * SalvarComprovante asks for a target path, has ConverterComprovante turn the receipt into plain
 * text, and passes that to GeradorArquivoComprovanteEntrega. It can then open the file. No state
 * is kept between calls.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ZenmeLix.Transmissor
{
    internal class GerenciadorComprovanteEntrega
    {
        /// <summary>
        /// The dictionary indexer throws when Pesquisa is null or is a code missing from this
        /// table, so the whole conversion fails.
        /// </summary>
        private string ObterNomePesquisa(ComprovanteEntrega comprovante)
        {
            var nomesPesquisasComprovantes = new Dictionary<string, string>
            {
                {"PACXX", "PAC - Pesquisa Anual de Comércio"},
                {"PASXX", "PAS - Pesquisa Anual de Serviços"},
                {"PAICX", "PAIC - Pesquisa Anual da Indústria da Construção"},
                {"PIAXX", "PIA-Empresa - Pesquisa Industrial Anual - Empresa"},
                {"PRDXX", "PIA-Produto - Pesquisa Industrial Anual - Produto"}
            };
            return nomesPesquisasComprovantes[comprovante.Pesquisa];
        }

        /// <summary>
        /// Only a 14-character value is masked, as 2.3.3/4-2: 12345678000190 becomes
        /// 12.345.678/0001-90. Anything else, including null, is returned unchanged. Digits are not
        /// checked.
        /// </summary>
        private string FormatarCnpj(string cnpj)
        {
            if (!string.IsNullOrWhiteSpace(cnpj) && (cnpj.Length == 14))
            {
                return string.Concat(cnpj.Substring(0, 2), ".", cnpj.Substring(2, 3), ".", cnpj.Substring(5, 3), "/", cnpj.Substring(8, 4), "-", cnpj.Substring(12, 2));
            }
            return cnpj;
        }

        public string ConverterComprovante(ComprovanteEntrega comprovante)
        {
            // The header block holds the survey name, masked CNPJ, company name and timestamp,
            // with the timestamp formatted in the current culture. It ends with a blank line.
            var textoComprovanteEntrega = "Pesquisa: " + ObterNomePesquisa(comprovante) + System.Environment.NewLine + "CNPJ: " + FormatarCnpj(comprovante.CNPJ) + System.Environment.NewLine + "Razão Social: " + comprovante.Razao + System.Environment.NewLine + $"Data e hora: {comprovante.Data}{System.Environment.NewLine}{System.Environment.NewLine}";

            // The ULs section appears only for a non-empty list. Each entry gets the same CNPJ
            // mask, one per line.
            if (comprovante.ULs != null && comprovante.ULs.Length > 0)
            {
                textoComprovanteEntrega += "ULs:" + System.Environment.NewLine;
                foreach (var ul in comprovante.ULs)
                    textoComprovanteEntrega += FormatarCnpj(ul) + System.Environment.NewLine;
            }

            // The message closes the text; a null Mensagem appends nothing.
            textoComprovanteEntrega += comprovante.Mensagem;

            return textoComprovanteEntrega;
        }

        /// <summary>
        /// The endpoint is stored encrypted under UrlApiComprovante and decrypted with a fixed key.
        /// A missing setting makes Decrypt throw ArgumentNullException. The request is sent without
        /// an API token.
        /// </summary>
        public ComprovanteEntrega RecuperarComprovante(string ano, string cnpj, string pesquisa, string modeloQuestionario)
        {
            var uriApiEncriptada = ConfigurationManager.AppSettings["UrlApiComprovante"];
            var symmetricCryptographyService = new SymmetricCryptographyService<AesManaged>();
            var uri = symmetricCryptographyService.Decrypt(uriApiEncriptada, "Zl7!Tr4nsm1ss0r#");
            var webApiRecuperarComprovante = new WebApiRecuperarComprovante(uri, string.Empty);
            return webApiRecuperarComprovante.RecuperarComprovante<ComprovanteEntrega>(ano, cnpj, pesquisa, modeloQuestionario);
        }

        public void SalvarComprovante(ComprovanteEntrega comprovante)
        {
            // The suggested name uses the raw, unmasked CNPJ, as in
            // Recibo.12345678000190.<Ano>.pdf.
            var caixaDialogoSalvarArquivo = new SaveFileDialog
            {
                Filter = "Arquivo PDF|*.pdf",
                Title = "Salvar Recibo de Entrega do Questionário",
                FileName = "Recibo." + comprovante.CNPJ + "." + comprovante.Ano + ".pdf"
            };

            var resultado = caixaDialogoSalvarArquivo.ShowDialog();
            if (resultado == DialogResult.OK)
            {
                var gerador = new GeradorArquivoComprovanteEntrega();
                gerador.SalvarArquivo(caixaDialogoSalvarArquivo.FileName, this.ConverterComprovante(comprovante));

                // DefaultDesktopOnly shows the box on the active desktop even though this process
                // may have no window of its own.
                var resultadoDialogBoxAbrirArquivo = MessageBox.Show("Recibo de entrega do questionário salvo com sucesso. Deseja abrí-lo agora?", "Recibo de Entrega", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (resultadoDialogBoxAbrirArquivo == DialogResult.Yes)
                {
                    // With the default shell execution, starting the PDF path opens it in the
                    // viewer associated with .pdf. Disposing the Process object does not close
                    // that viewer.
                    using (Process processo = new Process())
                    {
                        processo.StartInfo.FileName = caixaDialogoSalvarArquivo.FileName;
                        processo.Start();
                    }
                }
            }
        }
    }
}
