/*
 * Maps one vertical-table field to an identifier inside a table mapping, recording the field's
 * type and a key-return type as integers.
 */
namespace Contexto.Terminais.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppTabelaCampo
    {
        public int Codigo {get; set; }

        public int CodigoConfiguracaoAppTabela {get; set; }

        public int CodigoCampoTabelaVertical {get; set; }

        public int TipoCampoChaveRetorno {get; set; }

        public int TipoCampoTabelaVertical {get; set; }

        public string Identificador {get; set; }

        public virtual ConfiguracaoAppTabela ConfiguracaoAppTabela{ get; set; }
    }
}
