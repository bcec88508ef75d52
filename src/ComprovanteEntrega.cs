/*
 * Holds a questionnaire delivery receipt as deserialized from the receipt service's JSON. A
 * receipt counts as valid only when it carries a CNPJ, and its text form is just the message.
 */
using System;
using ZenmeLix.Transmissor.Properties;

namespace ZenmeLix.Transmissor
{
    public class ComprovanteEntrega
    {
        public virtual DateTime Data { get; set; }

        public virtual string Arquivo { get; set; }

        public virtual string Pesquisa { get; set; }

        public virtual string UF { get; set; }

        public virtual string Ano { get; set; }

        public virtual string CNPJ { get; set; }

        public virtual string Razao { get; set; }

        public virtual string[] ULs { get; set; }

        public virtual string Mensagem { get; set; }

        /// <summary>
        /// A null or empty CNPJ makes this false. Program tests the same condition and shows
        /// Mensagem instead of saving.
        /// </summary>
        public virtual bool Valido => !string.IsNullOrEmpty(CNPJ);

        public override string ToString()
        {
            return this.Mensagem;
        }
    }
}
