/*
 * Holds a service subtype's code and description together with a CodigoGrupo value.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas
{
    public class SubTipoServico
    {
        public int CodigoGrupo { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
