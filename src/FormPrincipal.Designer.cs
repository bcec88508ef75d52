namespace ZenmeLix.Transmissor
{
    partial class FormPrincipal
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.textoComprovante = new System.Windows.Forms.RichTextBox();
            this.botaoSalvar = new System.Windows.Forms.Button();
            this.botaoFechar = new System.Windows.Forms.Button();
            this.labelResultadoTransmissao = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textoComprovante
            // 
            this.textoComprovante.Location = new System.Drawing.Point(12, 25);
            this.textoComprovante.Name = "textoComprovante";
            this.textoComprovante.ReadOnly = true;
            this.textoComprovante.Size = new System.Drawing.Size(627, 373);
            this.textoComprovante.TabIndex = 0;
            this.textoComprovante.Text = "";
            // 
            // botaoSalvar
            // 
            this.botaoSalvar.Enabled = false;
            this.botaoSalvar.Location = new System.Drawing.Point(473, 404);
            this.botaoSalvar.Name = "botaoSalvar";
            this.botaoSalvar.Size = new System.Drawing.Size(80, 25);
            this.botaoSalvar.TabIndex = 1;
            this.botaoSalvar.Text = "Salvar";
            this.botaoSalvar.UseVisualStyleBackColor = true;
            this.botaoSalvar.Click += new System.EventHandler(this.botaoSalvar_Click);
            // 
            // botaoFechar
            // 
            this.botaoFechar.Location = new System.Drawing.Point(559, 404);
            this.botaoFechar.Name = "botaoFechar";
            this.botaoFechar.Size = new System.Drawing.Size(80, 25);
            this.botaoFechar.TabIndex = 2;
            this.botaoFechar.Text = "Fechar";
            this.botaoFechar.UseVisualStyleBackColor = true;
            this.botaoFechar.Click += new System.EventHandler(this.botaoFechar_Click);
            // 
            // labelResultadoTransmissao
            // 
            this.labelResultadoTransmissao.AutoSize = true;
            this.labelResultadoTransmissao.Location = new System.Drawing.Point(12, 9);
            this.labelResultadoTransmissao.Name = "labelResultadoTransmissao";
            this.labelResultadoTransmissao.Size = new System.Drawing.Size(0, 13);
            this.labelResultadoTransmissao.TabIndex = 3;
            // 
            // FormPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 441);
            this.Controls.Add(this.labelResultadoTransmissao);
            this.Controls.Add(this.botaoFechar);
            this.Controls.Add(this.botaoSalvar);
            this.Controls.Add(this.textoComprovante);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormPrincipal";
            this.Text = "Transmissão do Questionário";
            this.Load += new System.EventHandler(this.FormPrincipal_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox textoComprovante;
        private System.Windows.Forms.Button botaoSalvar;
        private System.Windows.Forms.Button botaoFechar;
        private System.Windows.Forms.Label labelResultadoTransmissao;
    }
}
