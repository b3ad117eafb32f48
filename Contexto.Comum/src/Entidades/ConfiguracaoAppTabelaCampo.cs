/*
 * Field entry under a table entry, tied to its parent by CodigoConfiguracaoAppTabela, carrying a
 * field code, two integer type codes and an identifier.
 */
namespace Contexto.Comum.Entidades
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
