/*
 * Holds one link entry of an application configuration, with a link code, a description and an
 * identifier, and refers back to its parent configuration.
 */
namespace Contexto.Setores.Entidades
{
    public class ConfiguracaoAppVinculacao
    {
        public int Codigo { get; set; }
        public int CodigoVinculacaoTabelas { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }
        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
    }
}
