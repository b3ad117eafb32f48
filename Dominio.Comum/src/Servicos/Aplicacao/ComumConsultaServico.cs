/*
 * Client-side query service. Each method packs its arguments into a string dictionary and calls
 * the injected IClienteGenerico with a relative "Comum/Consulta/..." route, returning the
 * deserialised object or list. The class is partial, and every partial method shares the same
 * _client. The service disposes that client when it is disposed.
 */
using System;
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.Comum.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public partial class ComumConsultaServico : IComumConsultaServico, IDisposable
    {
        /// <summary>
        /// Shared by every method in all parts of this partial class, and disposed along with the
        /// service.
        /// </summary>
        private readonly IClienteGenerico _client;

        public ComumConsultaServico(IClienteGenerico client)
        {
            _client = client;
        }

        public Endereco ConsultaRevGeo(double lat, double lng)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();

            // ToString uses the current culture; replacing the comma makes -23,5 become "-23.5",
            // so the service always receives a point decimal separator.
            parms["lat"] = lat.ToString().Replace(",", ".");
            parms["lng"] = lng.ToString().Replace(",", ".");

            return _client.GetObject<Endereco>("Comum/Consulta/ConsultaRevGeo", parms);
        }

        public IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            // The type code travels as a string query parameter, like every other argument here.
            Dictionary<string, string> parms = new Dictionary<string, string>() { { "codigoTipoUsuario", codigoTipoUsuario.ToString() } };
            

            return _client.GetListaObjeto<Perfil>("Comum/Consulta/CarregarPermissoesPorTipoUsuario", parms);
        }

        public LogotipoEmpresa CarregarLogoPorEmpresa(int codigoEmpresa)
        {
            var parms = new Dictionary<string, string>();

            parms["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetObject<LogotipoEmpresa>("Comum/Consulta/CarregarLogotipoPorEmpresa", parms);
        }

        public IEnumerable<PeriodosCache> CarregarPeriodos(int codigoEmpresa)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>() { { "codigoEmpresa", codigoEmpresa.ToString() } };

            return _client.GetListaObjeto<PeriodosCache>("Comum/Consulta/CarregarPeriodos", parms);
        }

        /// <summary>
        /// Standard dispose pattern: it releases the client now and skips the finalizer afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The injected client must implement IDisposable, or this cast throws; the client is
            // released only when disposing is true.
            if (disposing && _client != null)
                ((IDisposable)_client).Dispose();
        }

        /// <summary>
        /// Passes false, so the finalizer never touches the managed client.
        /// </summary>
        ~ComumConsultaServico()
        {
            Dispose(false);
        }
    }
}
