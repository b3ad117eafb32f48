/*
 * Configuration kinds are numbered 1 to 5 explicitly, so reordering the members keeps their
 * values.
 */
namespace Dominio.EditorRotas.Enumeradores
{
    public enum TipoConfiguracao
    {
        EficienciaSetor = 1,
        EficienciaOperacao = 2,
        CamadasVisualizacao = 3,
        PaginacaoGrid = 4,
        AtivacaoRotasInconf = 5
    }
}
