/*
 * Holds one setting value, kept as the string ValorConfig, for a configured application;
 * ConfigAplicacao leads back to the owning row.
 */
namespace Contexto.Controle.Entidades
{
    public class AssistenteOpConfigAppConfig
    {
        public int Codigo { get; set; }
        public int CodigoOpAssistApp { get; set; }
        public int CodigoGrupoConfigApp { get; set; }
        public string ValorConfig { get; set; }
        public virtual AssistenteOpConfigAplicacao ConfigAplicacao { get; set; }
    }
}
