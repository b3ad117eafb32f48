/*
 * Lets listeners subscribe to the bridge client's events and unsubscribe from them.
 */
namespace Dominio.Veiculos.Contratos
{
    public interface IBridgeDBClientObservable
    {
        void RegistrarListener(IBridgeDBClientListener listener);

        void RemoverListener(IBridgeDBClientListener listener);
    }
}
