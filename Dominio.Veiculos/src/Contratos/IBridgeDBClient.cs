/*
 * Connection client set up with an IP and port, logged in with company, user and password, and
 * observable by listeners.
 */
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.ObjetoValor;
using System;

namespace Dominio.Veiculos.Contratos
{
    public interface IBridgeDBClient : IDisposable, IBridgeDBClientObservable
    {
        void Iniciar(string ip, int porta);

        bool Autenticar(string empresa, string usuario, string senha);

        void Logout();
    }
}
