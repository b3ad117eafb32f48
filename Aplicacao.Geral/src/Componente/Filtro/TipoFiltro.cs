/*
 * Names the two filter kinds, Lista and Personalizado, as enum values.
 */
namespace Aplicacao.Geral.Componente.Filtro
{
    public enum TipoFiltro
    {
        Lista,
        Personalizado
    }
}
