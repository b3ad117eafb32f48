/*
 * Data-side contract that supplies alarm event descriptions as a dictionary keyed by an int code,
 * along with the vehicle alarm summary rows, and can be disposed.
 */
using System;
using Contexto.Comum.Entidades;
using System.Collections.Generic;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Util;
using Dominio.Comum.Enumeradores;

namespace Dominio.Comum.Alarmes.Contrato.Dados
{
    public interface IAlarmesConsultaServicoDados : IDisposable
    {
        /// <summary>
        /// Carrega a descrição do AlarmeEvento
        /// </summary>
        /// <returns></returns>
        Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento();

        IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo();
    }
}
