/*
 * Describes one field of a configured table, tied to its parent table by
 * CodigoConfiguracaoAppTabela, with two integer type codes and an identifier string beside it.
 */
namespace Contexto.Setores.Entidades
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
