/*
 * Builds today's list of sector events by merging planned and missing sectors, then fills each one
 * in with a completion percentage and the names of its drivers. CarregarSetoresPlanejado drives
 * the flow. It reads both sector sets for the current date, keeps one record per Id, and passes
 * the list to AtualizarCumprimentoSetorEMotoristas, which changes the same objects in place.
 * Driver names come from matching the session rows returned by CarregarMotoristasSetores against
 * driver lists that _servicoComum loads per company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using Dominio.Setores.Query;


namespace Dominio.Setores.Servicos.Dados
{
    partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        public IEnumerable<SetorEvento> CarregarSetoresPlanejado()
        {
            // The date is read once and passed to every loader, so all queries and percentages
            // refer to the same day even if the call runs past midnight.
            var dataHoje = DateTime.Now.Date;

            var resultadoReal = CarregarSetoresPlanejados(dataHoje);
            var resultadoInexistente = CarregarSetoresInexistentes(dataHoje);

            // Concat puts the planned rows ahead of the missing ones, and GroupBy keeps source
            // order inside each group. So when both sets hold the same Id, FirstOrDefault takes
            // the planned row's values. Null weekday flags become "T", and a null Agenda or Turno
            // becomes an empty string.
            var resultado = resultadoReal.Concat(resultadoInexistente).GroupBy(x => x.Id)
                .Select(x => new SetorEvento
                {
                    CodigoAgenda = x.FirstOrDefault().CodigoAgenda,
                    CodigoSetorOperacao = x.FirstOrDefault().CodigoOperacao,
                    CodigoSetor = x.FirstOrDefault().CodigoSetor,
                    Segunda = x.FirstOrDefault().Segunda ?? "T",
                    Terca = x.FirstOrDefault().Terca ?? "T",
                    Quarta = x.FirstOrDefault().Quarta ?? "T",
                    Quinta = x.FirstOrDefault().Quinta ?? "T",
                    Sexta = x.FirstOrDefault().Sexta ?? "T",
                    Sabado = x.FirstOrDefault().Sabado ?? "T",
                    Domingo = x.FirstOrDefault().Domingo ?? "T",
                    CodigoAtividade = x.FirstOrDefault().CodigoAtividade,
                    CodigoOperacao = x.FirstOrDefault().CodigoOperacao,
					Agenda = x.FirstOrDefault().Agenda ?? string.Empty,
                    Atividade = x.FirstOrDefault().Atividade,
                    AtividadeCor = x.FirstOrDefault().AtividadeCor,
                    NivelStatus = x.FirstOrDefault().NivelStatus,
                    MacroSetor = x.FirstOrDefault().MacroSetor,
                    Operacao = x.FirstOrDefault().Operacao,
                    Setor = x.FirstOrDefault().Setor,
                    StatusAbertura = x.FirstOrDefault().StatusAbertura,
                    Situacao = x.FirstOrDefault().Situacao,
                    Controle = x.FirstOrDefault().Controle,
                    Turno = x.FirstOrDefault().Turno ?? string.Empty,
                    Tipo = x.FirstOrDefault().Tipo,
                    CodigoTipo = x.FirstOrDefault().CodigoTipo,
                    DataExecucao = x.FirstOrDefault().DataExecucao,
                    DataInicioAtividade = x.FirstOrDefault().DataInicioAtividade,
                    CodigoVeiculo = x.FirstOrDefault().CodigoVeiculo,
                    CodigoTipoVeiculo = x.FirstOrDefault().CodigoTipoVeiculo,
                    Placa = x.FirstOrDefault().Placa,
                    Veiculo = x.FirstOrDefault().Veiculo,
                    CodigoEmpresa = x.FirstOrDefault().CodigoEmpresa,
                    ValorOcupacao = x.FirstOrDefault().ValorOcupacao,
                    VerificaFimOperacao = x.FirstOrDefault().VerificaFimOperacao,
                    HorarioPrevistoFim = x.FirstOrDefault().HorarioPrevistoFim,
                    TempoToleranciaFim = x.FirstOrDefault().TempoToleranciaFim,
                    VerificaInicioOperacao = x.FirstOrDefault().VerificaInicioOperacao,
                    HorarioPrevistoInicio = x.FirstOrDefault().HorarioPrevistoInicio,
                    TempoToleranciaInicio = x.FirstOrDefault().TempoToleranciaInicio,
                    CorTempoMax = x.FirstOrDefault().CorTempoMax,
                    CorTempoMin = x.FirstOrDefault().CorTempoMin,
                    ToleranciaTempoMax = x.FirstOrDefault().ToleranciaTempoMax,
                    ToleranciaTempoMin = x.FirstOrDefault().ToleranciaTempoMin
                }).ToList();

            // The enrichment changes the listed objects in place, which only works because the
            // grouping was materialized with ToList. A lazy query would rebuild fresh objects on
            // the next enumeration and lose the changes.
            AtualizarCumprimentoSetorEMotoristas(resultado, dataHoje);

            return resultado;
        }

        private void AtualizarCumprimentoSetorEMotoristas(List<SetorEvento> resultado, DateTime dataHoje)
        {
            // Returns an empty list when no sector has a vehicle, and in that case no driver names
            // are set below.
            var motoristasSetores = CarregarMotoristasSetores(resultado);

            var porcentagens = CarregarPorcentagemSetores(dataHoje);
            var motoristasCache = new List<MotoristaCache>();
            var codigosEmpresasLote = resultado.Select(x => x.CodigoEmpresa).Distinct();
            // Driver lists are fetched once per distinct company rather than once per sector. A
            // null or empty result for a company is skipped.
            foreach (var codigoEmpresaLote in codigosEmpresasLote)
            {
                List<MotoristaCache> motoristasParciaisCache = _servicoComum.CarregarMotoristas(codigoEmpresaLote);
                if (motoristasParciaisCache != null && motoristasParciaisCache.Any())
                    motoristasCache.AddRange(motoristasParciaisCache);
            }

            // Each parallel iteration writes only to its own sector object. The shared lists are
            // only read.
            resultado.AsParallel().ForAll(setor =>
            {
                // A sector with no percentage row, or a null percentage list, gets 0.
                setor.Porcentagem = porcentagens?.FirstOrDefault(x => x.Setor.Codigo == setor.CodigoSetor)?.Porcentagem ?? 0;

                if (setor.CodigoVeiculo > 0)
                {
                    // This query is lazy, so it is evaluated again for every cached driver tested
                    // by Contains below. It yields the registration keys of session rows that have
                    // the sector's vehicle and whose Sessao equals the sector's Controle.
                    var motoristasEncontrados = motoristasSetores.Where(x => x != null && x.CodigoVeiculo == setor.CodigoVeiculo && x.Sessao == setor.Controle)
                                                                 .Select(x => x.ChaveEstrangeiraRepositorio);

                    // A cached driver with a null operation matches any operation of its own
                    // company.
                    var motoristasAtual = motoristasCache.Where(x => motoristasEncontrados.Contains(x.Matricula) && x.CodigoEmpresa == setor.CodigoEmpresa && (x.CodigoOperacao == null || x.CodigoOperacao == setor.CodigoOperacao));

                    // For example, two matching drivers named A and B give "A,B". No match gives
                    // an empty string.
                    setor.Motorista = (motoristasAtual != null && motoristasAtual.Any()) ? string.Join(",", motoristasAtual.Select(x => x.Nome)) : string.Empty;
                }
            });
        }

        /// <summary>
        /// CarregaMotoristas
        /// </summary>
        private List<MotoristaTabelaRepositorio> CarregarMotoristasSetores(List<SetorEvento> resultado)
        {
            // If no sector has a vehicle, no query runs and the empty list is returned.
            List<SetorEvento> setoresVeiculos = resultado.Where(a => a.CodigoVeiculo != 0).ToList();
            List<MotoristaTabelaRepositorio> motoristasSetores = new List<MotoristaTabelaRepositorio>();
            if (setoresVeiculos.Any())
            {
                IEnumerable<int> veiculos = setoresVeiculos.Select(x => x.CodigoVeiculo).Distinct();
                // Each Controle is wrapped in single quotes with any inner quotes doubled, so the
                // list forms SQL string literals. For example, O'B becomes 'O''B', and a null
                // Controle becomes ''.
                List<string> sessoes = setoresVeiculos.Select(x => "'" + x.Controle?.Replace("'", "''") + "'").Distinct().ToList();

                // The lower bound is one day before the earliest activity start among all sectors
                // (or before today when none has one), so a session that began the previous
                // evening still finds its drivers; for a start of 2024-05-10 06:00 the window
                // opens at 2024-05-09 06:00 and ends now.
                string query = string.Format(Query.Query.QueryMotoristasSetores, string.Join(",", veiculos), string.Join(",", sessoes), (resultado.Where(x => x.DataInicioAtividade.HasValue).Min(x => x.DataInicioAtividade) ?? DateTime.Now.Date).AddDays(-1).ToString("yyyy-MM-dd HH:mm"), DateTime.Now.ToString("yyyy-MM-dd HH:mm") );
                var motoristas = _repositoryDapper.GetList<MotoristaTabelaRepositorio>(query, null, true)?.ToList();

                // This query uses the same vehicles, sessions and time window as the automatic
                // query above, so both result sets cover the same scope.
                string queryManuais = string.Format(Query.Query.QueryMotoristasSetoresManuais, string.Join(",", veiculos), string.Join(",", sessoes), (resultado.Where(x => x.DataInicioAtividade.HasValue).Min(x => x.DataInicioAtividade) ?? DateTime.Now.Date).AddDays(-1).ToString("yyyy-MM-dd HH:mm"), DateTime.Now.ToString("yyyy-MM-dd HH:mm") );
                var motoristasManuais = _repositoryDapper.GetList<MotoristaTabelaRepositorio>(queryManuais, null, true)?.ToList();

                // Manual assignments take precedence. Every manual row is kept, and an automatic
                // row is added below only when no manual row has the same session and vehicle.
                motoristasSetores.AddRange(motoristasManuais);

                motoristas.ForEach(x =>
                {
                    if (!motoristasManuais.Any(y => y.Sessao == x.Sessao && y.CodigoVeiculo == x.CodigoVeiculo))
                        motoristasSetores.Add(x);
                });
            }
            return motoristasSetores;
        }
    }
}
