/*
 * Maps one vertical table field to an app table entry, with integer TipoCampoChaveRetorno and
 * TipoCampoTabelaVertical codes and an Identificador string.
 */
namespace Contexto.DemandaTarefa.Entidades.TebelasConfiguracao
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
