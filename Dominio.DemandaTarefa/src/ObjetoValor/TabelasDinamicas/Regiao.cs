/*
 * Holds a region's code and description together with a CodigoGrupo value.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas
{
    public class Regiao
    {
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public int Codigo { get; set; }
    }
}
