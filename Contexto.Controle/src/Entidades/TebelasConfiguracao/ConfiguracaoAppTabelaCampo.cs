/*
 * Field chosen for an app table configuration: a vertical-table field code, two integer type
 * codes, an identifier and a navigation back to its ConfiguracaoAppTabela.
 */
namespace Contexto.Controle.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppTabelaCampo
    {
        public int Codigo { get; set; }
        public int CodigoConfiguracaoAppTabela { get; set; }
        public int CodigoCampoTabelaVertical { get; set; }
        public int TipoCampoChaveRetorno { get; set; }
        public int TipoCampoTabelaVertical { get; set; }
        public string Identificador { get; set; }
        public virtual ConfiguracaoAppTabela ConfiguracaoAppTabela { get; set; }
    }
}
