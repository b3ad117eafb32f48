/*
 * Named script attached to an app configuration, with a description and an identifier;
 * ConfiguracaoApp comes from the TebelasConfiguracao namespace imported above.
 */
using Contexto.Controle.Entidades.TebelasConfiguracao;

namespace Contexto.Controle.Entidades.TabelasConfiguracao
{
    public class ConfiguracaoAppScript
    {
        public int Codigo { get; set; }
        public int CodigoConfiguracaoApp { get; set; }
        public string Descricao { get; set; }
        public string Script { get; set; }
        public string Identificador { get; set; }
        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
    }
}
