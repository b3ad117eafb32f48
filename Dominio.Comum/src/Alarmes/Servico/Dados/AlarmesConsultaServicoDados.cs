/*
 * Data-layer alarm service that reads alarm event descriptions and vehicle alarm summaries through
 * an AlarmesConsultaServicoDadosBD, built from the domain query service and the Dapper repository.
 * Both reads catch any exception, log it and return null rather than throwing. Callers therefore
 * cannot tell a failed read from a missing result except by checking for null.
 */
using System;
using System.Collections.Generic;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Comum.Alarmes.Contrato.Dados;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Comum.Alarmes.Servico.Dados
{
    [ActiveClassUnityDados]
    public class AlarmesConsultaServicoDados : IAlarmesConsultaServicoDados
    {
        private IConsultaEntidadesDominioServico<ContextoComum> _servicoBD;
        private ICache _cache;
        private AlarmesConsultaServicoDadosBD _servicoComumBD;

        /// <summary>
        /// The database helper is created here and owned by this instance. It receives the same
        /// query service stored in _servicoBD.
        /// </summary>
        public AlarmesConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoComum> servicoBD, ICache cache, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _cache = cache;
            _servicoComumBD = new AlarmesConsultaServicoDadosBD(_servicoBD, repositoryDapper);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns null after logging on any failure. A successful call returns whatever dictionary
        /// the database helper builds.
        /// </summary>
        public Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            try
            {
                return _servicoComumBD.CarregarDescricaoAlarmeEvento();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Returns null after logging on any failure. Callers must check for null before
        /// enumerating.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo()
        {
            try
            {
                return _servicoComumBD.CarregarVeiculosAlarmesResumo();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }
    }
}
