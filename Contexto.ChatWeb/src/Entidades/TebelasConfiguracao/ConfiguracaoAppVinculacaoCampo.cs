/*
 * Field entry of a ConfiguracaoAppVinculacao, carrying a CodigoCampoTabelaVertical and two int
 * type codes.
 */
namespace Contexto.ChatWeb.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacaoCampo
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoCampoTabelaVertical { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoAppVinculacao { get; set; }
        public int TipoCampoChaveRetorno { get; set; }
        public int TipoCampoTabelaVertical { get; set; }

        /// <summary>
        /// Though named ConfiguracaoApp, this navigation holds the parent
        /// ConfiguracaoAppVinculacao, keyed by CodigoConfiguracaoAppVinculacao in the mapping.
        /// </summary>
        public virtual ConfiguracaoAppVinculacao ConfiguracaoApp { get; set; }

        #endregion Propriedades
    }
}
