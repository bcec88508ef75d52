using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenmeLix.Transmissor.Tests
{
    public class TransmissaoTests : IClassFixture<ApiTransmissaoFixture>
    {
        /// <summary>
        /// Returns the path of a new, uniquely named temporary file holding the given text.
        /// </summary>
        private static string Pacote(string conteudo)
        {
            var caminho = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pck");
            File.WriteAllText(caminho, conteudo);
            return caminho;
        }

        /// <summary>
        /// Passes all of the server's checks: a 14-digit CNPJ, a known survey code and a year. Its
        /// Ano, CNPJ, Pesquisa and Modelo form the key the receipt is stored under.
        /// </summary>
        private const string PacoteValido = "{\"Pesquisa\":\"PASXX\",\"Modelo\":\"2\",\"Ano\":\"2025\",\"CNPJ\":\"98765432000198\",\"Razao\":\"Serviços Exemplo Ltda\",\"UF\":\"RJ\",\"ULs\":[\"98765432000279\"]}";

        /// <summary>Runs the window as the program does, reads it once it is idle after loading, and closes it.</summary>
        private static (string resultado, string texto, bool salvar) Transmitir(Action iniciar)
        {
            // Keeps its default of nulls and false if the window never goes idle.
            var tela = default((string, string, bool));
            // Declared before assignment so the lambda can unsubscribe itself.
            EventHandler ler = null;
            ler = (s, e) =>
            {
                // Unsubscribes first, so later idle events while the window closes do not read it
                // again.
                Application.Idle -= ler;
                // Assumes the window under test is the only open form.
                var form = Application.OpenForms[0];
                tela = (form.Controls["labelResultadoTransmissao"].Text, form.Controls["textoComprovante"].Text, form.Controls["botaoSalvar"].Enabled);
                // Closing the form ends the message loop started by iniciar, which lets iniciar
                // return.
                form.Close();
            };
            Application.Idle += ler;
            try
            {
                iniciar();
            }
            finally
            {
                // Removes the handler even when iniciar throws or never went idle, so it cannot
                // fire during a later test.
                Application.Idle -= ler;
            }
            return tela;
        }

        private static (string resultado, string texto, bool salvar) Transmitir(string pacote)
        {
            // Finds the private static method by reflection; after a rename or a change of binding
            // this gives null, and Invoke then throws NullReferenceException.
            var processarTransmissao = typeof(FormPrincipal).Assembly.GetType("ZenmeLix.Transmissor.Program").GetMethod("ProcessarTransmissao", BindingFlags.NonPublic | BindingFlags.Static);
            return Transmitir(() => processarTransmissao.Invoke(null, new object[] { pacote }));
        }

        [Fact]
        public void PacoteValidoMostraOComprovanteEHabilitaSalvar()
        {
            var (resultado, texto, salvar) = Transmitir(Pacote(PacoteValido));

            Assert.StartsWith("Questionário transmitido com sucesso.", resultado);
            Assert.Contains("Pesquisa: PAS - Pesquisa Anual de Serviços", texto);
            Assert.Contains("CNPJ: 98.765.432/0001-98", texto);
            Assert.Contains("98.765.432/0002-79", texto);
            Assert.True(salvar);
        }

        [Fact]
        public void PacoteRecusadoMostraAMensagemDoServidor()
        {
            // The three-digit CNPJ fails the server's 14-digit check, and that server message must
            // appear verbatim after "Detalhes:".
            var (resultado, texto, salvar) = Transmitir(Pacote("{\"Pesquisa\":\"PASXX\",\"Ano\":\"2025\",\"CNPJ\":\"123\"}"));

            Assert.StartsWith("Ocorreu um erro na transmissão do questionário.", resultado);
            Assert.Equal("Detalhes:" + Environment.NewLine + "Pacote do questionário sem um CNPJ de 14 dígitos.", texto);
            Assert.False(salvar);
        }

        [Fact]
        public void ServidorForaDoArMostraErroInesperado()
        {
            // Nothing listens on port 5081, so the request fails to connect; the window is built
            // directly to pass this URL instead of the configured one.
            var (resultado, texto, salvar) = Transmitir(() => Application.Run(new FormPrincipal("http://localhost:5081/api/transmissao", Pacote(PacoteValido), "ArquivoPesquisa")));

            Assert.Equal("Ocorreu um erro inesperado na transmissão do questionário.", resultado);
            Assert.StartsWith("Detalhes:", texto);
            Assert.False(salvar);
        }

        [Fact]
        public void RecuperarComprovanteAchaOQuestionarioTransmitido()
        {
            // Transmits first, so the server holds a receipt under 2025, this CNPJ, PASXX and
            // Modelo 2.
            Transmitir(Pacote(PacoteValido));
            var gerenciador = new GerenciadorComprovanteEntrega();

            var comprovante = gerenciador.RecuperarComprovante("2025", "98765432000198", "PASXX", "2");
            Assert.True(comprovante.Valido);
            Assert.Equal("Serviços Exemplo Ltda", comprovante.Razao);

            // Modelo 3 makes a different key, so the server finds nothing and answers 404 with its
            // message.
            var nenhum = gerenciador.RecuperarComprovante("2025", "98765432000198", "PASXX", "3");
            Assert.Null(nenhum.CNPJ);
            Assert.Equal("Nenhum comprovante de entrega encontrado para este questionário.", nenhum.Mensagem);
        }
    }
}
