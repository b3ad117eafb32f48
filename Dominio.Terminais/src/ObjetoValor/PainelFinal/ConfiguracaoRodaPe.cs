/*
 * Footer settings for a template, split into a scheduled-departures section and a
 * customizable-messages section. Timing values such as interval, pagination and message time are
 * plain strings, with no unit or format checked here.
 */
namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class ConfiguracaoRodaPe
    {
        public int Codigo { get; set; }

        public int CodigoTemplateConfig { get; set; }

        #region Saídas Previstas
        public bool ExibirSaidasPrevistas { get; set; }
        public string TituloSecaoSaidasPrevistas { get; set; }
        public string TempoSaidasIntervaloSaidasPrevistas { get; set; }
        public string TempoPaginacaoSaidasPrevistas { get; set; }
        public bool ExibirLinhaSaidasPrevistas { get; set; }
        public bool ExibirHorarioSaidasPrevistas { get; set; }
        public bool ExibirIconeVeiculoSaidasPrevistas { get; set; }
        public bool ExibirIdentificadorVeiculoSaidasPrevistas { get; set; }
        public bool ExibirPlataformaSaidasPrevistas { get; set; }
        #endregion

        #region Mensagens Customizaveis
        public bool ExibirMensagensCustomizaveis { get; set; }
        public string TituloSecaoMensagensCustomizaveis { get; set; }
        public string TempoMensagensCustomizaveis { get; set; }

        /// <summary>
        /// The message section has exactly three slots, Um, Dois and Tres. Each slot has its own
        /// text, EstadoImg flag, Exibe flag, image bytes, file name and URL, so adding a fourth
        /// slot needs a new property in each of those groups.
        /// </summary>
        public string MensagemUmMensagensCustomizaveis { get; set; }
        public string MensagemDoisMensagensCustomizaveis { get; set; }
        public string MensagemTresMensagensCustomizaveis { get; set; }

        public bool EstadoImgUm { get; set; }
        public bool EstadoImgDois { get; set; }
        public bool EstadoImgTres { get; set; }

        public bool ExibeImagemUmMensagensCustomizaveis { get; set; }
        public bool ExibeImagemDoisMensagensCustomizaveis { get; set; }
        public bool ExibeImagemTresMensagensCustomizaveis { get; set; }

        /// <summary>
        /// Image contents are held in memory as byte arrays next to the URLs, so one instance can
        /// carry both the raw images and the links to them.
        /// </summary>
        public byte[] ImagemUmMensagensCustomizaveis { get; set; }
        public byte[] ImagemDoisMensagensCustomizaveis { get; set; }
        public byte[] ImagemTresMensagensCustomizaveis { get; set; }

        //Nomes dos Arquivos
        public string NomeImagemUmMensagensCustomizaveis { get; set; }
        public string NomeImagemDoisMensagensCustomizaveis { get; set; }
        public string NomeImagemTresMensagensCustomizaveis { get; set; }

        // URL das Imagens ( parte do preview )
        public string UrlImagemUmMensagensCustomizaveis { get; set; }
        public string UrlImagemDoisMensagensCustomizaveis { get; set; }
        public string UrlImagemTresMensagensCustomizaveis { get; set; }
        #endregion

        public string CodigoPainel { get; set; }
    }
}
