/*
 * Forwards each batch of periodic points, vehicle statuses and real-time command statuses from the
 * message-queue observable to the query service's cache setters. An instance subscribes itself
 * while being constructed, so DBClientMQObservable.CreateInstance must run first. Before that,
 * Instance() returns null and construction fails.
 */
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Especificacao.Eventos;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using System.Collections.Generic;

namespace Dominio.SetoresShape.Eventos
{
    public class DBClientMQCacheObserver : IDBClientListener
    {
        private ISetoresShapeConsultaServico _servicoConsulta;

        public static DBClientMQCacheObserver CreateInstance(ISetoresShapeConsultaServico servicoConsulta)
        {
            return new DBClientMQCacheObserver(servicoConsulta);
        }
        private DBClientMQCacheObserver(ISetoresShapeConsultaServico servicoConsulta)
        {
            _servicoConsulta = servicoConsulta;

            // Each call to CreateInstance registers another listener, so repeated calls make the
            // cache receive the same batch more than once.
            DBClientMQObservable.Instance().RegistrarListener(this);
        }

        public void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
        {
            _servicoConsulta.SetarAtualizacaoEventosPeriodicosVeiculosCache(periodicos);
        }

        public void AoAtualizarStatus(IList<TStatusVeiculo> status)
        {
            _servicoConsulta.SetarAtualizacaoEventosStatusVeiculosCache(status);
        }

        public void AoAtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            _servicoConsulta.SetarAtualizacaoStatusComandosTempoReal(statusComandosTempoReal);
        }

        public void AoAtualizarVeiculosParados(IList<VeiculoItemGrid> veiculos)
        {
        }
    }
}
