/*
 * A described and identified entry that belongs to one ConfiguracaoApp, reached through
 * CodigoConfiguracaoApp and the ConfiguracaoApp navigation property.
 */
namespace Contexto.Operacao.Entidades
{
    public partial class ConfiguracaoAppVinculacao
    {
        public int Codigo { get; set; }
        public int CodigoVinculacaoTabelas { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
    }
}
