/*
 * Plain data record of per-company settings held as integers: two efficiency values, map layers,
 * grid paging and map style.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class RotasConfig
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int EficienciaSetor { get; set; }
        public int EficienciaOperacao { get; set; }
        public int CamadasVisualizacao { get; set; }
        public int PaginacaoGrid { get; set; }
        public int StyleMapa { get; set; }
    }
}
