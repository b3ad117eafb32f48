/*
 * Field entry of a ConfiguracaoAppTabela that points at CodigoCampoTabelaVertical and carries two
 * int type codes; ConfiguracaoAppTabelaCampoMap stores its Identificador as fixed length 64.
 */
namespace Contexto.ChatWeb.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppTabelaCampo
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoConfiguracaoAppTabela { get; set; }
        public int CodigoCampoTabelaVertical { get; set; }
        public int TipoCampoChaveRetorno { get; set; }
        public int TipoCampoTabelaVertical { get; set; }
        public string Identificador { get; set; }

        public virtual ConfiguracaoAppTabela ConfiguracaoAppTabela { get; set; }

        #endregion Propriedades
    }
}
