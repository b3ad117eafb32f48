/*
 * Field chosen for an app's table-link configuration, with two integer type codes and a string
 * TipoCampoTabelaPai; the navigation back to its ConfiguracaoAppVinculacao is named
 * ConfiguracaoApp.
 */
namespace Contexto.Controle.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacaoCampo
    {
        public int Codigo { get; set; }
        public int CodigoCampoTabelaVertical { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoAppVinculacao { get; set; }
        public int TipoCampoChaveRetorno { get; set; }
        public int TipoCampoTabelaVertical { get; set; }
        public string TipoCampoTabelaPai { get; set; }
        public virtual ConfiguracaoAppVinculacao ConfiguracaoApp { get; set; }
    }
}
