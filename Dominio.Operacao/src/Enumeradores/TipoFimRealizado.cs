/*
 * Who ended a run; values start at 1, so 0 is unnamed.
 */
namespace Dominio.Operacao.Enumeradores
{
    public enum TipoFimRealizado
    {
        Normal = 1,

        Sistema = 2,

        Operador = 3
    }
}
