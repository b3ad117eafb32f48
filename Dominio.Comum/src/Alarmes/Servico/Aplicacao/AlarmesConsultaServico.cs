/*
 * Application-layer alarm service that passes every query and mutation straight through to an
 * AlarmesConsultaServicoCache it builds in the constructor from the injected cache and client. It
 * keeps no alarm state itself. Any caching, reloading or filtering is done by that inner service.
 * Dispose releases both the client and the inner service.
 */
using System;
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using InfraEstrutura.Geral;

namespace Dominio.Comum.Alarmes.Servico.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class AlarmesConsultaServico : IAlarmesConsultaServico
    {
        private readonly IClienteGenerico _client;
        private readonly IAlarmesConsultaServico _servicoCache;

        /// <summary>
        /// The inner cache service gets the same client instance as this class, so both objects
        /// share one connection object for their lifetime.
        /// </summary>
        public AlarmesConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _servicoCache = new AlarmesConsultaServicoCache(cache, client);
        }

        public void Dispose()
        {
            // The explicit cast throws InvalidCastException if the injected client type does not
            // implement IDisposable, so any IClienteGenerico used here must also be disposable.
            if (_client != null)
                ((IDisposable)_client).Dispose();
            if (_servicoCache != null)
                _servicoCache.Dispose();
        }

        /// <summary>
        /// The reciclar flag is forwarded unchanged. What it triggers is decided by the inner cache
        /// service.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo(bool reciclar = false)
        {
            return _servicoCache.CarregarVeiculosAlarmesResumo(reciclar);
        }

        /// <summary>
        /// A null resumo is passed through as null. How null is handled is up to the inner service.
        /// </summary>
        public void CarregarDescricaoAlarmeEvento(IEnumerable<OperacaoVeiculoAlarmeResumo> resumo = null)
        {
            _servicoCache.CarregarDescricaoAlarmeEvento(resumo);
        }

        public int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes)
        {
            return _servicoCache.CarregarQuantidadeAlarmesPendentesPorVeiculo(codigoVeiculo, operacoes);
        }

        public Dictionary<int, int> CarregarQuantidadeAlarmesPendentesPorVeiculo(List<int> codigoVeiculo, List<int> operacoes)
        {
            return _servicoCache.CarregarQuantidadeAlarmesPendentesPorVeiculo(codigoVeiculo, operacoes);
        }

        public void RemoverVeiculosAlarmeResumo(OperacaoVeiculoAlarmeResumo alarmesResumo)
        {
            _servicoCache.RemoverVeiculosAlarmeResumo(alarmesResumo);
        }

        public void RemoverVeiculosAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> alarmesResumo)
        {
            _servicoCache.RemoverVeiculosAlarmeResumo(alarmesResumo);
        }

        public void AdicionarVeiculoAlarmeResumo(OperacaoVeiculoAlarmeResumo novosAlarme)
        {
            _servicoCache.AdicionarVeiculoAlarmeResumo(novosAlarme);
        }

        public void AdicionarVeiculoAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> novosAlarmes)
        {
            _servicoCache.AdicionarVeiculoAlarmeResumo(novosAlarmes);
        }
    }
}
