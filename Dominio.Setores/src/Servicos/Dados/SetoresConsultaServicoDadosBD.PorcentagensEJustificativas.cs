/*
 * Loads the data behind the setor views: manual vehicle apontamentos, the latest status, the share
 * of route distance burned per setor on a date, justificativas, company configuration with
 * defaults, reference-type icons, and realized setores with their coleta periods. Most reads go
 * through _servicoBD using specifications and eager-load selectors. Status and percentage reads
 * build SQL with string.Format and run it through _repositoryDapper. Dispose releases _servicoBD,
 * and the finalizer does not touch it.
 */
using AutoMapper;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Enumeradores;
using Dominio.Geral.Especificacoes;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Enumeradores;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.Query;
using Dominio.Setores.Query.Parametros;
using Dominio.Setores.Servicos.Dados;
using Dominio.Setores.Servicos.Validadores;
using Dominio.Setores.Servicos.Validadores.Regras.CopiaValidacao;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Extensoes;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using ConfiguracaoAppVinculacao = Contexto.Setores.Entidades.ConfiguracaoAppVinculacao;
using ConfiguracaoApp = Contexto.Setores.Entidades.ConfiguracaoApp;
using ConfiguracaoAppTabela = Contexto.Setores.Entidades.ConfiguracaoAppTabela;
using ReferenciaTipo = Contexto.Setores.Entidades.ReferenciaTipo;
using Setor = Contexto.Setores.Entidades.Setor;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        #region Métodos eficiencia operacional

        /// <summary>
        /// Turns manual setor records into ApontamentosVeiculo sorted by time, then fills missing
        /// coordinates from the vehicle's tracking history.
        /// </summary>
        private List<ApontamentosVeiculo> CarregarApontamentosManuais(List<SetorManual> setorManual)
        {
            // Apontamentos are loaded for every SetorManual's Codigo, so the join below matches
            // each record in the list. An empty list yields no apontamentos.
            if (!setorManual.Any())
                return new List<ApontamentosVeiculo>();
            // This runs one database query per SetorManual. ToList materializes the results so the
            // join below works in memory instead of querying again.
            IEnumerable<SetorManualApontamento> setoresManuaisApontamento = setorManual.SelectMany(sm => _servicoBD.CarregarPorEspecificacoes<SetorManualApontamento>(SetoresEspecificacao.CarregarSetorManualApontamentoPorCodigoSetorManual(sm.Codigo))).ToList();
            // This is an inner join, so a SetorManual with no apontamentos adds nothing. The
            // numeric values are set to 0 and the raw value is kept in ValorString. Manual marks
            // these records as manual rather than tracked.
            List<ApontamentosVeiculo> apontamentos = setorManual.Join(setoresManuaisApontamento, sm => sm.Codigo, sma => sma.CodigoSetorManual, (sm, sma) => new ApontamentosVeiculo
            {
                Codigo = sma.Codigo,
                CodigoVeiculo = sm.CodigoVeiculo,
                DataHora = sma.DataHoraApontamento,
                Latitude = sma.Latitude,
                Longitude = sma.Longitude,
                ValorInteiro = 0,
                ValorFloat = 0,
                ValorString = sma.Valor,
                CodigoMacroValido = sma.CodigoValorValido,
                Descricao = sma.MacroDescricaoCampo,
                Hodometro1 = Convert.ToInt32(sma.Hodometro1),
                Hodometro2 = Convert.ToInt32(sma.Hodometro2),
                DescricaoValorValido = sma.ValorValidoDescricao,
                CodigoMacroArvore = sma.CodigoMacroArvore,
                CodigoMacro = sm.CodigoMacro,
                CodigoOperacao = sm.CodigoOperacao,
                Manual= true
            }).OrderBy(c => c.DataHora).ToList();

            // DataHora is nullable, so Min and Max give null when the join produced nothing, and
            // the history window is then null.
            DateTime? minDataHora = apontamentos.Min(x => x.DataHora);
            // The upper bound is one hour after the last apontamento, so it can still find a
            // position recorded after its own time. For example, apontamentos from 08:10 to 09:40
            // give a window of 08:10 to 10:40.
            DateTime? maxDataHora = apontamentos.Max(x => x.DataHora)?.AddHours(1);

            // History is loaded only for the CodigoVeiculo of the first SetorManual in the list.
            List<RastreamentoHistorico> historicoPorData = _servicoBD.CarregarPorEspecificacoes<RastreamentoHistorico>(SetoresEspecificacao.CarregarHistoricoPorData(setorManual.FirstOrDefault().CodigoVeiculo, minDataHora, maxDataHora)).ToList();

            // Only apontamentos missing either coordinate are touched, and both coordinates are
            // replaced together.
            apontamentos.Where(x => !x.Latitude.HasValue || !x.Longitude.HasValue).ToList().ForEach(apontamento =>
            {
                // Takes the first history record, in loaded order, whose time is not earlier than
                // the apontamento. If none exists, both coordinates become null.
                var rastreamento = historicoPorData.FirstOrDefault(x => x.DataHora >= apontamento.DataHora);
                apontamento.Latitude = rastreamento?.Latitude;
                apontamento.Longitude = rastreamento?.Longitude;
            });

            return apontamentos;
        }

        /// <summary>
        /// Fills the QueryUltimoApontamento template with the vehicle code as {0} and the sessao as
        /// {1}. Single quotes in sessao are doubled, and a null sessao formats as empty text.
        /// Returns null when the query yields no row.
        /// </summary>
        public StatusSetor CarregarUltimoApontamentoStatus(int codigoVeiculo, string sessao)
        {
            string query = string.Format(Query.Query.QueryUltimoApontamento, codigoVeiculo, sessao?.Replace("'", "''"));
            StatusSetorQuery statusQuery = _repositoryDapper.GetOne<StatusSetorQuery>(query);

            return statusQuery != null ? new StatusSetor(statusQuery) : null;
        }
        /// <summary>
        /// Works the same as CarregarUltimoApontamentoStatus but uses the
        /// QueryUltimoApontamentoInexistente template.
        /// </summary>
        public StatusSetor CarregarUltimoApontamentoStatusSetorInexistente(int codigoVeiculo, string sessao)
        {
            string query = string.Format(Query.Query.QueryUltimoApontamentoInexistente, codigoVeiculo, sessao?.Replace("'", "''"));
            StatusSetorQuery statusQuery = _repositoryDapper.GetOne<StatusSetorQuery>(query);

            return statusQuery != null ? new StatusSetor(statusQuery) : null;
        }
        #endregion Métodos eficiencia operacional

        /// <summary>
        /// Returns the first match with Parametros and InformacoesDinamicas loaded, or null if the
        /// alarm has none.
        /// </summary>
        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return _servicoBD.CarregarPorEspecificacoes<VeiculoATelemetriaMotorista>(SetoresEspecificacao.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme),
                                    x => x.Parametros,
                                    y => y.InformacoesDinamicas).FirstOrDefault();
        }

        /// <summary>
        /// Computes the burned percentage from route trechos, counting only pacman routes of TIPO
        /// 'DS'.
        /// </summary>
        public SetorPorcentagem CarregarPorcentagemSetor(int codigoSetor, DateTime dataColeta)
        {
            // The LEFT JOIN with COALESCE counts a pacman without a trecho as zero distance.
            // Distance counts as burned only where CUMPRIDO = 'T'. The date is written as
            // yyyy-MM-dd so only that day's cumprimento rows match.
            string query = string.Format(@"SELECT SC.CODIGOSETOR
                            , SUM(COALESCE(SRT.DISTANCIA, 0)) DISTANCIATOTAL
                            , SUM(IIF(SCP.CUMPRIDO = 'T', COALESCE(SRT.DISTANCIA, 0), 0)) DISTANCIAQUEIMADA
                         FROM SETORES_CUMPRIMENTO SC
                         JOIN SETORES_CUMPRIMENTO_PACMAN SCP ON SC.CODIGO = SCP.CODIGOCUMPRIMENTO
                         JOIN SETORES_ROTAS_PACMAN SRP ON SRP.CODIGO = SCP.CODIGOPACMAN
                         LEFT JOIN SETORES_ROTAS_TRECHOS SRT ON SRT.CODIGO = SRP.CODIGOTRECHO
                         WHERE SC.DATA_CUMPRIMENTO = '{0:yyyy-MM-dd}' AND SC.CODIGOSETOR = {1}
                         AND srp.TIPO = 'DS'
                         GROUP BY SC.CODIGOSETOR;", dataColeta, codigoSetor);

            SetorCumprimentoPercentualQueima result = _repositoryDapper.GetOne<SetorCumprimentoPercentualQueima>(query);

            // If there is no row or the total is zero, the result is 0, which avoids a division by
            // zero. For example, 500 burned out of 2000 gives 25.
            double porcentagem = 0;
            if (result != null && result.DistanciaTotal > 0)
                porcentagem = (result.DistanciaQueimada * 100) / result.DistanciaTotal;

            // An object is returned even when there is no data, carrying only the setor code.
            return new SetorPorcentagem
            {
                Setor = new Setor { Codigo = codigoSetor },
                DataExecucao = dataColeta,
                Porcentagem = porcentagem
            };
        }

        /// <summary>
        /// Unlike CarregarPorcentagemSetor, this reads the PERCURSO_PACMAN_* totals already stored
        /// on SETORES_CUMPRIMENTO. It returns one entry per setor that has rows on that date.
        /// </summary>
        public IEnumerable<SetorPorcentagem> CarregarPorcentagemSetores(DateTime dataColeta)
        {
            var query = string.Format(@"SELECT SC.CODIGOSETOR, SUM(SC.PERCURSO_PACMAN_TOTAL) DISTANCIATOTAL, SUM(SC.PERCURSO_PACMAN_QUEIMADO) DISTANCIAQUEIMADA, 
                            SUM(SC.PERCURSO_PACMAN_QFORAORDEM) DISTANCIAFORAORDEM
                         FROM SETORES_CUMPRIMENTO SC
                         WHERE SC.DATA_CUMPRIMENTO = '{0:yyyy-MM-dd}'
                         GROUP BY SC.CODIGOSETOR;", dataColeta);

            IEnumerable<SetorCumprimentoPercentualQueima> results = _repositoryDapper.GetList<SetorCumprimentoPercentualQueima>(query);
            // Select is deferred, so the mapping runs again each time the returned sequence is
            // enumerated.
            IEnumerable<SetorPorcentagem> setorPorcentagens = results.Select(x =>
            {
                double porcentagem = 0;
                double porcentagemForaOrdem = 0;
                // Both percentages share the same total. For example, with a total of 1000, 800
                // burned and 150 out of order give 80 and 15. A zero total leaves both at 0.
                if (x.DistanciaTotal > 0)
                {
                    porcentagem = (x.DistanciaQueimada * 100) / x.DistanciaTotal;
                    porcentagemForaOrdem = (x.DistanciaForaOrdem * 100) / x.DistanciaTotal;
                }
                return new SetorPorcentagem
                {
                    Setor = new Setor { Codigo = x.CodigoSetor },
                    DataExecucao = dataColeta,
                    Porcentagem = porcentagem,
                    PorcentagemForaOrdem = porcentagemForaOrdem
                };
            });

            return setorPorcentagens;
        }

        public IEnumerable<Justificativas> CarregarJustificativas(string regraOrigem, int codigoEmpresa, Vinculacoes vinc)
        {
            List<int> codigosVinculos = new List<int>();
            // When no vinculação is configured, codigosVinculos stays empty and the absence is
            // only logged. The query below still runs with the empty list.
            ConfiguracaoAppVinculacao configuracaoAppVinculacaoTabelas = CarregarConfiguracaoVinculacao(codigoEmpresa, vinc);
            if (configuracaoAppVinculacaoTabelas != null)
                codigosVinculos.Add(configuracaoAppVinculacaoTabelas.CodigoVinculacaoTabelas);
            else
                Logger.Info("Não existe configuração para Justificativas no Sinótico de Setores " + vinc.Descricao());

            IEspecificacao<Justificativas> especificacao = SetoresEspecificacao.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigosVinculos);
            return _servicoBD.CarregarPorEspecificacoes<Justificativas>(especificacao);
        }

        /// <summary>
        /// Loads every ConfiguracaoApp with its vinculações and filters in memory for the
        /// SinoticoSetores application and this company. It then picks the vinculação whose
        /// Identificador equals the enum's Descricao. The result is null when either lookup finds
        /// nothing.
        /// </summary>
        private ConfiguracaoAppVinculacao CarregarConfiguracaoVinculacao(int codigoEmpresa, Vinculacoes nomeVinculacao)
        {
            ConfiguracaoApp resultado = _servicoBD.CarregarTodos<ConfiguracaoApp>(
                            x => x.ConfiguracaoAppVinculacao).FirstOrDefault(x => x.NomeAplicativo.Equals(MnmonicoAplicacao.SinoticoSetores.Descricao())
                                                                                && x.CodigoEmpresa == codigoEmpresa);

            if (resultado != null)
            {
                return resultado.ConfiguracaoAppVinculacao.FirstOrDefault(x => x.Identificador.Equals(nomeVinculacao.Descricao()));
            }
            else
                return null;
        }

        public IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa)
        {
            // The contestação justificativas for that day are loaded first, with their Anexos, so
            // they are always part of the result.
            var listaJustificativasResult = _servicoBD.CarregarPorEspecificacoes<ContestacaoJustificativa>(SetoresEspecificacao.CarregarJustificativaContestacaoSetor(codigoSetor, dataColeta),
                                                                                                         x => x.Anexos).ToList();

            // Failures while adding alarm justificativas are logged and swallowed, so callers
            // still receive the contestações.
            try
            {
                ConfiguracaoAppTabela configuracaoTabela = CarregarConfiguracoesTabela(codigoEmpresa);

                if (configuracaoTabela != null)
                {
                    // The configured table Identificador is parsed into the
                    // TabelasVerticaisConfiguracao that selects which justificativa table to read.
                    TabelasVerticaisConfiguracao tabelasVerticaisConfiguracao = configuracaoTabela.Identificador.GetEnumFromString<TabelasVerticaisConfiguracao>();
                    // Keeps only the group codes of justificativas whose VisivelPrefeitura is
                    // exactly "T".
                    List<int> listaJustificativas = _servicoComum.CarregarJustificativas(codigoEmpresa, tabelasVerticaisConfiguracao)?.Where(j => !string.IsNullOrEmpty(j.VisivelPrefeitura)
                                                && j.VisivelPrefeitura.Equals("T"))?.Select(x => x.CodigoGrupo)?.ToList();
                    if (listaJustificativas.Any())
                    {
                        // Alarm justificativas are loaded only for those visible groups and
                        // appended after the contestações.
                        IEnumerable<ContestacaoJustificativa> listaJustificativasAlarmes = CarregarJustificativasAlarmes(codigoSetor, dataColeta, listaJustificativas);

                        if (listaJustificativasAlarmes.Any())
                            listaJustificativasResult.AddRange(listaJustificativasAlarmes);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return listaJustificativasResult;
        }

        public EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa)
        {
            EmpresaConfiguracao empresaConfiguracao = _servicoBD.CarregarPorEspecificacoes<EmpresaConfiguracao>(SetoresEspecificacao.CarregarConfiguracaoEmpresaPorCodigoEmpresa(codigoEmpresa)).FirstOrDefault();
            // With no configuration for the company, a default is built here and is not saved in
            // this method.
            if (empresaConfiguracao == null)
            {
                // Among the defaults, only QueimaPorSequencia comes from stored data: it is taken
                // from the first EmpresaConfiguracao of any company, or false if none exists.
                EmpresaConfiguracao empresaConfiguracaoDefault = _servicoBD.CarregarTodos<EmpresaConfiguracao>().FirstOrDefault();
                empresaConfiguracao = new EmpresaConfiguracao()
                {
                    CodigoEmpresa = codigoEmpresa,
                    TipoContestacaoSetor = TipoContestacaoSetor.Padrao,
                    PermitirRecontestar = true,
                    ContestarTempoReal = false,
                    ExibirPercentual = false,
                    HorarioEncerramento = TimeSpan.FromSeconds(0),
                    QueimaPorSequencia = empresaConfiguracaoDefault != null ? empresaConfiguracaoDefault.QueimaPorSequencia : false
                };
            }
            return empresaConfiguracao;
        }

        /// <summary>
        /// disposing is true only from Dispose(), so the finalizer path never calls into
        /// _servicoBD.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _servicoBD != null) _servicoBD.Dispose();
        }

        ~SetoresConsultaServicoDadosBD()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Explicit disposal has already released _servicoBD, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Cliente codes are looked up as ClienteTipo, and any other TipoReferencia as
        /// ReferenciaTipo. Both are reduced to Codigo and Icone.
        /// </summary>
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia)
        {
            if (tipoReferencia == TipoReferencia.Cliente)
            {
                ClienteTipo tipoCliente = _servicoBD.CarregarPorCodigo<ClienteTipo>(codigoTipoReferencia);
                return new TipoReferenciaForma()
                {
                    Codigo = tipoCliente.Codigo,
                    Icone = tipoCliente.Icone
                };
            }
            else
            {
                ReferenciaTipo referenciaTipo = _servicoBD.CarregarPorCodigo<ReferenciaTipo>(codigoTipoReferencia);
                return new TipoReferenciaForma()
                {
                    Codigo = referenciaTipo.Codigo,
                    Icone = referenciaTipo.Icone
                };
            }
        }

        /// <summary>
        /// Returns realized setores as SetorRealizadoMotorista. Those without tracked coleta
        /// periods get them from their manual coletas.
        /// </summary>
        public List<SetorRealizadoMotorista> CarregarSetorRealizadoPlanejamento(int? codigoSetor, DateTime data)
        {
            var setoresRealizados = _servicoBD.CarregarPorEspecificacoes<SetorRealizado>(
                    SetoresEspecificacao.CarregarSetoresRealizadosCodigo(codigoSetor, data),
                    x => x.SetoresColeta,
                    x => x.Veiculo,
                    x => x.SetoresManuais).ToList();

            // Collects the codes of non-deleted manual setores across all realized setores and
            // loads their coletas in a single query.
            var setoresManuaisColeta = _servicoBD.CarregarPorEspecificacoes<SetorManualColeta>
                (SetoresEspecificacao.CarregarSetoresManuaisColeta(
                setoresRealizados.SelectMany(x => x.SetoresManuais
                .Where(z => z.Apagado == TiposLogicos.false_)
                .Select(z => z.Codigo)).ToList())
                ).ToList();

            // The copy reuses the same SetoresColeta, SetoresManuais and Veiculo instances as the
            // loaded entities.
            var dados = setoresRealizados.Select(sr => new SetorRealizadoMotorista
            {
                Codigo = sr.Codigo,
                CodigoSetor = sr.CodigoSetor,
                CodigoSetorCumprimento = sr.CodigoSetorCumprimento,
                CodigoStatus = sr.CodigoStatus,
                CodigoVeiculo = sr.CodigoVeiculo,
                Controle = sr.Controle,
                ControleEsperado = sr.ControleEsperado,
                DataExecucao = sr.DataExecucao,
                DataHoraFim = sr.DataHoraFim,
                DataHoraInicio = sr.DataHoraInicio,
                DataHoraInsercao = sr.DataHoraInsercao,
                Latitude = sr.Latitude,
                Longitude = sr.Longitude,
                Minerado = sr.Minerado,
                Processado = sr.Processado,
                SetoresColeta = sr.SetoresColeta,
                SetoresManuais = sr.SetoresManuais,
                StatusAbertura = sr.StatusAbertura,
                Veiculo = sr.Veiculo,
            }).ToList();

            dados.ForEach(x =>
            {
                // Manual coletas are used only when the tracked SetoresColeta is null or empty. A
                // setor that already has tracked coletas keeps them unchanged.
                if (x.SetoresColeta == null || !x.SetoresColeta.Any())
                {
                    // Coletas match through this setor's SetoresManuais. Because only non-deleted
                    // codes were loaded, deleted manual setores add nothing. The loaded
                    // SetorRealizado, not the copy, is passed as the parent.
                    x.SetoresColeta = setoresManuaisColeta.Where(y => x.SetoresManuais.Any(z => z.Codigo == y.CodigoSetorManual)).Select(s => ParseToSetoresColeta(s, setoresRealizados.FirstOrDefault(r => r.Codigo == x.Codigo))).ToList();
                }
            });

            return dados;
        }

        /// <summary>
        /// Copies the coleta's code and start and end times, and links it back to its
        /// SetorRealizado. CodigoSetorRealizado is read from that entity, so it must not be null.
        /// </summary>
        private SetoresColeta ParseToSetoresColeta(SetorManualColeta setorManualColeta, SetorRealizado setorRealizado)
        {
            return new SetoresColeta()
            {
                Codigo = setorManualColeta.Codigo,
                DataHoraFim = setorManualColeta.DataHoraFim,
                DataHoraInicio = setorManualColeta.DataHoraInicio,
                SetorRealizado = setorRealizado,
                CodigoSetorRealizado = setorRealizado.Codigo
            };
        }
    }
}
