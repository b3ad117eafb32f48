/*
 * Contract for reading and maintaining a summary of pending alarms per vehicle: loading the
 * summary, counting pending alarms by vehicle and operation, refreshing alarm event descriptions,
 * and adding or removing single alarms.
 */
using Contexto.Comum.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.Comum.Alarmes.Contrato.Aplicacao
{
    public interface IAlarmesConsultaServico : IDisposable
    {
        IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo(bool reciclar = false);
        /// <summary>
        /// A null resumo lets the implementation choose the summary itself; the cache
        /// implementation then loads the cached summary.
        /// </summary>
        void CarregarDescricaoAlarmeEvento(IEnumerable<OperacaoVeiculoAlarmeResumo> resumo = null);
        int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes);
        Dictionary<int, int> CarregarQuantidadeAlarmesPendentesPorVeiculo(List<int> codigoVeiculo, List<int> operacoes);
        void RemoverVeiculosAlarmeResumo(OperacaoVeiculoAlarmeResumo alarmesResumo);
        void RemoverVeiculosAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> alarmesResumo);
        void AdicionarVeiculoAlarmeResumo(OperacaoVeiculoAlarmeResumo novosAlarme);
        void AdicionarVeiculoAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> novosAlarmes);
    }
}
