/*
 * Reads alarm data from two sources: a raw SQL query through the Dapper repository builds a
 * dictionary of alarm-event descriptions, and the domain query service loads vehicle alarm
 * summaries. Disposal releases only the domain query service.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Comum.Alarmes.Contrato.Dados;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Comum.Alarmes.Servico.Dados
{
    public class AlarmesConsultaServicoDadosBD : IAlarmesConsultaServicoDados, IDisposable
    {
        private readonly IConsultaEntidadesDominioServico<ContextoComum> _servicoBD;
        private readonly IRepositoryDapper _repositoryDapper;

        public AlarmesConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoComum> servicoBD,
                                             IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On the finalizer path disposing is false, so the injected query service is not touched
        /// there; only an explicit Dispose call releases it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                if (_servicoBD != null) _servicoBD.Dispose();
        }

        ~AlarmesConsultaServicoDadosBD()
        {
            Dispose(false);
        }
        public Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            // The user's own description replaces the device event description when it is not
            // null, and rows come ordered by device event code.
            string query = @"SELECT A.CODIGO CODIGOALARMEEVENTO, 
                            CASE WHEN(A.DESCRICAO_USUARIO IS NOT NULL) THEN A.DESCRICAO_USUARIO ELSE D.DESCRICAO END DESCRICAO, 
                            A.ALERTAR, A.RINGAR
                        FROM  DISPOSITIVOS_EVENTOS AS D
                        INNER JOIN ALARMES_EVENTOS AS A ON D.CODIGO = A.CODIGOEVENTO
                        ORDER BY D.CODIGO";

            IEnumerable<AlarmeEventoCache> consulta = _repositoryDapper.GetList<AlarmeEventoCache>(query);
            Dictionary<int, AlarmeEventoCache> retorno = new Dictionary<int, AlarmeEventoCache>();
            // Each distinct alarm event code gets one entry, filled from its first row in query
            // order, so duplicate codes never make Add throw; for example, two rows for code 5
            // described "A" then "B" yield one entry described "A".
            foreach (int alarmeEventoId in consulta.Select(x => x.CodigoAlarmeEvento).Distinct().ToList())
            {
                retorno.Add(alarmeEventoId, new AlarmeEventoCache
                {
                    CodigoAlarmeEvento = alarmeEventoId,
                    Critico = consulta.FirstOrDefault(y => y.CodigoAlarmeEvento == alarmeEventoId).Critico,
                    Descricao = consulta.FirstOrDefault(y => y.CodigoAlarmeEvento == alarmeEventoId).Descricao,
                });
            }

            return retorno;
        }

        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo()
        {
            // ToList builds the list when this method is called.
            return _servicoBD.CarregarTodos<OperacaoVeiculoAlarmeResumo>().ToList();
        }
    }
}
