using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ZenmeLix.Transmissor
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>        
        [STAThread]
        static void Main(string[] args)
        {
            //Caso nenhum parametro for passado, mostrar uma mensagem e sair da aplicação.
            if (args.Length == 0 || String.IsNullOrWhiteSpace(args[0]))
            {
                MessageBox.Show("Parâmetros incorretos!");
                Application.Exit();
                return;
            }

            //Caso o programa seja ativado pelo navegador...
            //O caminho do arquivo a ser transmitido é passado como parametro...
            var caminho = String.Join(" ", args);

            //Processar parâmetros
            //1) Transmissão do questionário
            if (args.Length == 1 || caminho.ToUpper().Contains(".PCK"))
            {
                ProcessarTransmissao(caminho);
                return;
            }

            //2) Recuperação do Comprovante de Entrega do Questionário
            ProcessarComprovante(args);
        }

        private static void ProcessarComprovante(string[] args)
        {
            //Processa ativação do programa para a recuperação do comprovante de entrega do questionário            
            //Validar paramentros para o recibo de entrega:
            if (args[0] != "-c" || args.Length != 5)
            {
                MessageBox.Show("Parâmetros incorretos!");
                Application.Exit();
                return;
            }

            var ano = args[1];
            var cnpj = args[2];
            var pesquisa = args[3];
            var modeloQuestionario = args[4];

            var gerenciador = new GerenciadorComprovanteEntrega();
            ComprovanteEntrega comprovante = gerenciador.RecuperarComprovante(ano, cnpj, pesquisa, modeloQuestionario);

            if (string.IsNullOrEmpty(comprovante.CNPJ))
            {
                MessageBox.Show(comprovante.Mensagem);
                Application.Exit();
            }
            else
            {
                gerenciador.SalvarComprovante(comprovante);
            }
        }

        /// <summary>        
        /// Todos os caminhos que tiverem espaços devem vir com aspas
        ///     Ex: Transmissor.exe "c:\meus documentos\arquivo teste.pck"
        /// Todos os caminhos que forem passados com espaço entre as pastas, 
        /// o programas receberam cada pasta com palavras separadas o que pode gerar erro em alguns caminhos
        ///     Ex: "Transmissor.exe c:\meus documentos\arquivo teste.pck" receberá 2 parametros e não apenas a ultima parte        
        /// </summary>        
        private static void ProcessarTransmissao(string caminho)
        {
            //veficar se o caminho do arquivo existe...
            if (!File.Exists(caminho))
            {
                MessageBox.Show("Arquivo do pacote de transmissão do questionário inválido.");
                Application.Exit();
                return;
            }

            var nomeCampoConteudoPacote = "ArquivoPesquisa";
            var uriApiEncriptada = ConfigurationManager.AppSettings["UrlApiUpload"];
            var symmetricCryptographyService = new SymmetricCryptographyService<AesManaged>();
            var urlApi = symmetricCryptographyService.Decrypt(uriApiEncriptada, "Zl7!Tr4nsm1ss0r#");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new FormPrincipal (urlApi, caminho, nomeCampoConteudoPacote));
        }
    }
}
