/*
 * Uploads the configured questionnaire file to the web service as soon as the form loads, then
 * shows whether it succeeded along with either the receipt text or the error details. The load
 * handler keeps the returned receipt in a field, and the save button reads that field later. The
 * save button starts disabled and is enabled only when the receipt is valid, so saving never runs
 * after a failed or thrown upload.
 */
using System;
using System.Windows.Forms;

namespace ZenmeLix.Transmissor
{
    public partial class FormPrincipal : Form
    {
        private readonly string urlApiTransmissao;
        private readonly string caminhoArquivoTransmissao;
        private readonly string nomeCampoConteudoPacote;
        /// <summary>
        /// Written only by the load handler. It stays null if the upload throws.
        /// </summary>
        private ComprovanteEntrega comprovante;

        public FormPrincipal(string urlApiTransmissao, string caminhoArquivoTransmissao, string nomeCampoConteudoPacote)
        {
            InitializeComponent();

            this.urlApiTransmissao = urlApiTransmissao;
            this.caminhoArquivoTransmissao = caminhoArquivoTransmissao;
            this.nomeCampoConteudoPacote = nomeCampoConteudoPacote;
        }

        private void FormPrincipal_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                var uploader = new WebApiFileUploader(urlApiTransmissao, nomeCampoConteudoPacote, string.Empty);
                comprovante = uploader.Upload<ComprovanteEntrega>(caminhoArquivoTransmissao);

                if (comprovante.Valido)
                {
                    labelResultadoTransmissao.Text = $"Questionário transmitido com sucesso.{Environment.NewLine}";
                    textoComprovante.Text = new GerenciadorComprovanteEntrega().ConverterComprovante(comprovante);
                    botaoSalvar.Enabled = true;
                }
                else
                {
                    labelResultadoTransmissao.Text = $"Ocorreu um erro na transmissão do questionário.{Environment.NewLine}";
                    textoComprovante.Text = $"Detalhes:{Environment.NewLine}{comprovante.Mensagem}";
                    botaoSalvar.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                labelResultadoTransmissao.Text = "Ocorreu um erro inesperado na transmissão do questionário.";
                // The null-conditional leaves the last line empty when there is no inner
                // exception.
                textoComprovante.Text = $"Detalhes:{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.InnerException?.Message}";
            }
            finally
            {
                // Restores the cursor whether the upload succeeded, was rejected or threw.
                Cursor = Cursors.Default;
            }
        }

        private void botaoSalvar_Click(object sender, EventArgs e)
        {
            var gerenciador = new GerenciadorComprovanteEntrega();
            // Reached only after a valid receipt, because the button is enabled only in that
            // branch.
            gerenciador.SalvarComprovante(comprovante);
        }

        private void botaoFechar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
