/*
 * Child row of ConfiguracaoApp. It stores CodigoConfiguracaoApp alongside a virtual navigation to
 * that ConfiguracaoApp, plus a description and identifier.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
    public class ConfiguracaoAppVinculacao
    {
        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }

        public int Codigo { get; set; }
        public int CodigoVinculacaoTabelas { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }
    }
}
