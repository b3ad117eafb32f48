/*
 * Shape states; no explicit values, so Ativa=0, Edicao=1, Finalizada=2.
 */
namespace Dominio.Operacao.Enumeradores
{
    public enum StatusForma
    {
        Ativa,

        Edicao,

        Finalizada
    }
}
