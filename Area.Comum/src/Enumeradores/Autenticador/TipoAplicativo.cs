/*
 * Application entry kinds, numbered from one, so zero names none.
 */
namespace Area.Comum.Enumeradores.Autenticador
{
    public enum TipoAplicativo
    {
        Aplicativo = 1,
        Pasta = 2,
        Autenticador = 3
    }
}
