/*
 * Three access levels; LIBERADO is 0, the default value.
 */
namespace Dominio.Autenticador.Seguranca
{
    public enum TipoAcesso
    {
        LIBERADO = 0,
        RESTRITO = 1,
        SUPRIMIDO = 2
    }
}
