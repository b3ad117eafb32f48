/*
 * Sector event kinds; the only member is explicitly one, leaving zero unnamed.
 */
namespace Dominio.Setores.ObjetoValor.Eventos
{
    public enum ETipoEventoSetor
    {
        SetoresCoordenadasCache = 1
    }
}
