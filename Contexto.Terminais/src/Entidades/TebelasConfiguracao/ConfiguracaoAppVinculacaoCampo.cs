using Contexto.Terminais.Entidades.TebelasConfiguracao;

namespace Contexto.Terminais.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacaoCampo
    {
        /// <summary>
        /// Retorna o código do campo da tabela vinculada
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Retorna ou configura o campo para retorno da tabela vertical
        /// </summary>
        public int CodigoCampoTabelaVertical { get; set; }
        /// <summary>
        /// Retorna ou configura o Nome do campo da tabela a ser vinculada
        /// </summary>
        public string Descricao { get; set; }
        /// <summary>
        /// Retorna ou configura o identificador do campo da tabela a ser vinculada
        /// </summary>
        public string Identificador { get; set; }
        /// <summary>
        /// Holds the key of the owning ConfiguracaoAppVinculacao and pairs with the ConfiguracaoApp
        /// navigation, so the two must point to the same row.
        /// </summary>
        public int CodigoConfiguracaoAppVinculacao { get; set; }
        public int TipoCampoChaveRetorno { get; set; }
        public int TipoCampoTabelaVertical { get; set; }
        /// <summary>
        /// Virtual so Entity Framework can load the owning link lazily through a proxy.
        /// </summary>
        public virtual ConfiguracaoAppVinculacao ConfiguracaoApp { get; set; }
    }
}
