/*
 * Reads vehicle, device-session and vehicle-alarm data, either through Entity Framework sessions
 * (SessaoEFDados) or through stored procedures run with Database.SqlQuery or the AcessoRede
 * reader. Most methods open and dispose their own session inside a using block, so no EF context
 * lives between calls. What the instance does share is the AcessoRede handle and the optional
 * AreaConfiguracaoProcesso. When that configuration is present, its TimeOut is copied onto the
 * command timeout before each stored procedure call. Alarm queries load VeiculoAlarme rows and
 * then build their text fields by pairing dynamic information rows with alarm event definitions by
 * position. The vehicle search turns a FiltroPesquisaVeiculo into a long parameter list for a
 * paged procedure and for its total-count twin.
 */
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.Helper;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.ServicoDados;
using Dominio.Geral.ObjetoValor;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura.Acesso;
using InfraEstrutura.Acesso.DB;
using InfraEstrutura.Comum.ServicosDados.Procedure;
using InfraEstrutura.Geral.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Atributos

        /// <summary>
        /// Connection handle given to every SessaoEFDados this class opens, and used directly by
        /// the reader-based methods, whose parameters and command timeout are set on it. Dispose
        /// sets it to null, so later calls hand a null AcessoRede on to the sessions.
        /// </summary>
        private AcessoRede _acessoRede;
        /// <summary>
        /// Optional process configuration; it stays null when the one-argument constructor is used.
        /// It is passed to every session regardless, but each method checks it for null before
        /// reading TimeOut.
        /// </summary>
        private AreaConfiguracaoProcesso _areaConfiguracaoProcesso;
        #endregion

        #region Construtores

        /// <summary>
        /// Builds the service without process configuration, so no command timeout is overridden by
        /// this class.
        /// </summary>
        public VeiculosGenericoConsultaServicoDadosBD(AcessoRede acessoRede)
        {
            this._acessoRede = acessoRede;
        }

        /// <summary>
        /// Builds the service with process configuration, whose TimeOut then applies to the stored
        /// procedure calls made here.
        /// </summary>
        public VeiculosGenericoConsultaServicoDadosBD(AcessoRede acessoRede, AreaConfiguracaoProcesso areaConfiguracaoProcesso)
        {
            this._acessoRede = acessoRede;
            this._areaConfiguracaoProcesso = areaConfiguracaoProcesso;
        }
        #endregion

        #region Métodos

        #region Métodos Públicos
        /// <summary>
        /// Summarises session statistics per device: whether the latest session row is a TNLG pass,
        /// the latest TNLG date, the latest date overall and an operator code.
        /// </summary>
        public IEnumerable<EstatisticoSessaoDispositivo> MostrarEstatisticoSessaoDispositivo(List<int> codigosDispositivo)
        {
            // Uses the common EF session, not the vehicles one, because the session statistics
            // entity lives in that context.
            using (Contexto.Comum.SessaoEFDados objetoPersistencia = new Contexto.Comum.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Codes of zero or below are dropped before the query, so such devices never
                // appear in the result.
                List<int> codigosDispositivosBase = (from a in codigosDispositivo
                                                     where a > 0
                                                     select a.ToString().ToInt()).ToList();
                // Rows are sorted by Data and then by Codigo, both descending, before the
                // grouping. In each group, First() and FirstOrDefault() read rows in that order.
                return (from e in objetoPersistencia.ConsultarPor<EstatisticosAvlsSessoes>(e => e.CodigoDispositivo.HasValue && codigosDispositivosBase.Contains(e.CodigoDispositivo.Value)).OrderByDescending(e => e.Data).ThenByDescending(e => e.Codigo)
                        group e by e.CodigoDispositivo.Value into g
                        select new EstatisticoSessaoDispositivo()
                        {
                            // StatusSessao is true only when the group's first row carries the
                            // TNLG name as Observacao. DataUltimaSessaoAtiva is the greatest Data
                            // among TNLG rows, or null if there are none. DataUltimaSessao is the
                            // greatest Data of any row. CodigoOperadora is the first positive
                            // CodigoOperadoraSessao found, else 0. Example: rows for device 8 of
                            // (10:00, TNLG, operator 0) and (09:00, other, operator 3) give true,
                            // 10:00, 10:00 and operator 3.
                            CodigoDispositivo = g.Key,
                            StatusSessao = g.First().Observacao == tipoPassagemESTATISTICO.TNLG.ToString(),
                            DataUltimaSessaoAtiva = g.Where(c => c.Observacao == tipoPassagemESTATISTICO.TNLG.ToString()).OrderByDescending(e => e.Data).FirstOrDefault() != null ? (DateTime?)g.Where(e => e.Observacao == tipoPassagemESTATISTICO.TNLG.ToString()).OrderByDescending(e => e.Data).FirstOrDefault().Data : null,
                            DataUltimaSessao = g.Max(e => e.Data),
                            CodigoOperadora = g.Any(e => e.CodigoOperadoraSessao > 0) ? g.FirstOrDefault(e => e.CodigoOperadoraSessao > 0).CodigoOperadoraSessao : 0
                        }).AsEnumerable();
            }
        }

        /// <summary>
        /// Returns one EstatisticosAvls per TNLG session row of the given devices on the chosen
        /// day, joined to Dispositivo. Every counter is zero; only Codigo and Data carry values.
        /// </summary>
        public IEnumerable<EstatisticosAvls> MostrarEstatisticoAvlsDataBD(IEnumerable<int> codigosDispositivosSemMemoria, DateTime? dataConsulta)
        {
            using (Contexto.Comum.SessaoEFDados objetoPersistencia = new Contexto.Comum.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // The window is half-open, from the day's midnight up to but not including the
                // next midnight. A null date means today. For example, 14:30 on any day gives
                // 00:00 of that day through the instant before 00:00 of the next day.
                DateTime? dataInicio = dataConsulta != null ? Convert.ToDateTime(dataConsulta).Date : DateTime.Now.Date;
                DateTime? dataFim = dataConsulta != null ? Convert.ToDateTime(dataConsulta).Date.AddDays(1) : DateTime.Now.Date.AddDays(1);
                // The list is materialised here so that EF can translate Contains into an IN list.
                List<int> dispositivos = codigosDispositivosSemMemoria.ToList();

                // Filters on device, window and the TNLG Observacao on the server. Rows without a
                // device code do not satisfy the Contains test.
                IQueryable<EstatisticosAvlsSessoes> queryAvlSessao = objetoPersistencia.ObjetoDoContexto
                    .EstatisticosAvlsSessoes.Where(a => dispositivos.Contains(a.CodigoDispositivo.Value) && a.Data >= dataInicio && a.Data < dataFim && a.Observacao == tipoPassagemESTATISTICO.TNLG.ToString());

                // The inner join keeps only session rows whose device exists in Dispositivo.
                // Codigo in the result is the device code, not the session row code.
                var resultado = (from e in queryAvlSessao
                                 join d in objetoPersistencia.ObjetoDoContexto.Dispositivo
                                 on e.CodigoDispositivo.Value equals d.Codigo
                                 select new EstatisticosAvls
                                 {
                                     Codigo = d.Codigo,
                                     Data = e.Data.Value,
                                     AvlsTramaErradas = 0,
                                     ChecksumErrado = 0,
                                     ComandosEnviados = 0,
                                     ConfigError = 0,
                                     MensagensEnviadas = 0,
                                     MensagensPositionReport = 0,
                                     MensagensPositionReportStatus = 0,
                                     QuantidadePassageirosEmbarcados = 0,
                                     TotalAvlsTrama = 0,
                                     VeiculosPerdidos = 0,
                                     TotalAvlsRecebidos = 0,
                                 }).ToList();

                // Materialised with ToList inside the using block, so the returned list no longer
                // needs the session.
                return resultado;
            }
        }

        /// <summary>
        /// Loads alarms of the given devices on one day whose situation is Enviado,
        /// EnviadoReprocessar or Apurando. For alarms tied to an event, it then fills Informacoes
        /// from their dynamic information rows.
        /// </summary>
        public IEnumerable<VeiculoAlarme> ConsultaUltimosAlarmesDispositivoMemoria(List<int> listaDispositivos, DateTime? dataConsulta)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Same half-open day window as in MostrarEstatisticoAvlsDataBD: midnight of the
                // given date, or of today when null, up to the next midnight.
                DateTime? dataInicio = dataConsulta != null ? Convert.ToDateTime(dataConsulta).Date : DateTime.Now.Date;
                DateTime? dataFim = dataConsulta != null ? Convert.ToDateTime(dataConsulta).Date.AddDays(1) : DateTime.Now.Date.AddDays(1);
                // Device codes of zero or below are removed, so they never match.
                List<int> lstDispositivos = listaDispositivos.Where(a => a > 0).ToList();
                // The situations are compared by their enum descriptions, because
                // SituacaoVeiculoAlarme is stored as text.
                List<string> lstStatus = new List<string>
                {
                    //situação dos alertas que vamos consultar
                    SituacaoVeiculoAlarme.Enviado.ObterDescricaoEnum(),
                    SituacaoVeiculoAlarme.EnviadoReprocessar.ObterDescricaoEnum(),
                    SituacaoVeiculoAlarme.Apurando.ObterDescricaoEnum()
                };

                // Alarms reach devices through VeiculoDispositivo. An alarm is kept only when its
                // link row points at one of the listed devices and its DataHoraAlarme falls inside
                // the window.
                IQueryable<VeiculoAlarme> veiculosSemMemoria = from veiculosAlarme in objetoPersistencia.ObjetoDoContexto.VeiculoAlarme
                                                               join VeiculosDispositivos in objetoPersistencia.ObjetoDoContexto.VeiculoDispositivo
                                                               on veiculosAlarme.CodigoVeiculoDispositivo equals VeiculosDispositivos.Codigo
                                                               where lstDispositivos.Contains(VeiculosDispositivos.CodigoDispositivo.Value)
                                                               && veiculosAlarme.DataHoraAlarme >= dataInicio
                                                               && veiculosAlarme.DataHoraAlarme < dataFim
                                                               && lstStatus.Contains(veiculosAlarme.SituacaoVeiculoAlarme)
                                                               select veiculosAlarme;

                // Materialising here lets the enrichment step below change the loaded entities in
                // memory.
                List<VeiculoAlarme> resultado = veiculosSemMemoria.ToList();

                // Collects the codes of alarms that have an event. The list only decides whether
                // enrichment runs at all, because InformacaoEventoMemoriaAlarmeDIn gathers its own
                // codes.
                List<int> codigoVeiculoAlarme = new List<int>();
                foreach (var item in resultado)
                {
                    if (item.CodigoAlarmeEvento.HasValue)
                        codigoVeiculoAlarme.Add(item.Codigo);
                }

                // Skips two further database reads when no loaded alarm has an event.
                if (codigoVeiculoAlarme.Any())
                {
                    // Mutates the entities already in resultado, so the list returned below
                    // carries the filled Informacoes text.
                    InformacaoEventoMemoriaAlarmeDIn(ref resultado, objetoPersistencia.ObjetoDoContexto.VeiculoAlarmeInfDin, objetoPersistencia.ObjetoDoContexto.AlarmeEvento);
                }
                return resultado;
            }
        }

        /// <summary>
        /// Runs the per-thread listing procedure for validation and wraps its rows with the thread
        /// index, thread count and generation time.
        /// </summary>
        public ThreadConciliacaoValidacaoVeiculoAlarmeResumo MostrarParaValidacaoVeiculosAlarmesResumo(int threadAtual, int quantidadeThread, DateTime data, DateTime dataValidacao)
        {
            ThreadConciliacaoValidacaoVeiculoAlarmeResumo thread = new ThreadConciliacaoValidacaoVeiculoAlarmeResumo();
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // The EXECUTE text below names these parameters, so the names must match it, while
                // their order in this list does not matter. Thread index and count are sent as
                // BigInt even though they are int here.
                var parameters = new List<SqlParameter>
                {
                    new SqlParameter("@Data", SqlDbType.DateTime) { Value = dataValidacao },
                    new SqlParameter("@Horario", SqlDbType.DateTime) { Value = data },
                    new SqlParameter("@TrhdAtual", SqlDbType.BigInt) { Value = threadAtual },
                    new SqlParameter("@NrTrhds", SqlDbType.BigInt) { Value = quantidadeThread }
                };

                // The timeout is set before the query is issued, so that it covers this call.
                if (this._areaConfiguracaoProcesso != null)
                    objetoPersistencia.ConexaoEF.Database.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;

                // Rows are mapped by column name onto the private ResumoVeiculoAlarmeThread.
                // ToList runs the procedure while the session is still open.
                var resultadotsql = objetoPersistencia.ConexaoEF.Database.SqlQuery<ResumoVeiculoAlarmeThread>("EXECUTE [dbo].[spu_VeiculoAlarmeResumo__ListarParaConciliacao] @Data, @Horario, @TrhdAtual, @NrTrhds", parameters.ToArray()).ToList();

                // Copies only CodigoVeiculo and TotalRastreamentoGeral into the public
                // VeiculoAlarmeResumo type.
                thread.Resultado = resultadotsql.Select(r => new VeiculoAlarmeResumo { CodigoVeiculo = r.CodigoVeiculo, TotalRastreamentoGeral = r.TotalRastreamentoGeral }).ToList();
            }
            // These fields are set after the session is closed; they echo the inputs so that the
            // caller can tell which slice this result belongs to.
            thread.Id = threadAtual;
            thread.TotalThreads = quantidadeThread;
            thread.DataGeracaoThread = data;

            return thread;
        }

        public ThreadConciliacaoVeiculoAlarmeResumo MostrarParaConciliacaoVeiculosAlarmesResumo(int threadAtual, int quantidadeThread, DateTime data)
        {
            ThreadConciliacaoVeiculoAlarmeResumo thread = new ThreadConciliacaoVeiculoAlarmeResumo();
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                var parameters = new List<SqlParameter>
                {
                    new SqlParameter("@Horario", SqlDbType.DateTime) { Value = data },
                    new SqlParameter("@TrhdAtual", SqlDbType.BigInt) { Value = threadAtual },
                    new SqlParameter("@NrTrhds", SqlDbType.BigInt) { Value = quantidadeThread }
                };

                if (this._areaConfiguracaoProcesso != null)
                    objetoPersistencia.ConexaoEF.Database.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;

                // The procedure receives the thread index and thread count, so each call returns
                // whatever slice the procedure assigns to that index.
                var resultadotsql = objetoPersistencia.ConexaoEF.Database.SqlQuery<ResumoVeiculoAlarmeThread>("EXECUTE [dbo].[spu_VeiculoAlarmeResumo__MostrarParaConciliacao] @Horario, @TrhdAtual, @NrTrhds ", parameters.ToArray()).ToList();

                thread.Resultado = resultadotsql.Select(r => new VeiculoAlarmeResumo { CodigoVeiculo = r.CodigoVeiculo, TotalRastreamentoGeral = r.TotalRastreamentoGeral }).ToList();
            }
            thread.Id = threadAtual;
            thread.TotalThreads = quantidadeThread;
            thread.DataGeracaoThread = data;

            return thread;
        }

        public IEnumerable<VeiculoAlarmeResumo> MostrarDiferencasVeiculosAlarmesResumo(DateTime dataInicio)
        {
            List<VeiculoAlarmeResumo> lst = new List<VeiculoAlarmeResumo>();
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                var parameters = new List<SqlParameter>
                {
                    new SqlParameter("@Horario", SqlDbType.DateTime) { Value = dataInicio }
                };

                if (this._areaConfiguracaoProcesso != null)
                    objetoPersistencia.ConexaoEF.Database.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;

                // Without the thread parameters, the list comes back exactly as the procedure
                // returns it for a single @Horario. It replaces the empty list created above.
                lst = objetoPersistencia.ConexaoEF.Database.SqlQuery<VeiculoAlarmeResumo>("EXECUTE dbo.spu_VeiculoAlarmeResumo__MostrarParaConciliacao @Horario", parameters.ToArray()).ToList();
            }
            return lst;
        }

        /// <summary>
        /// Builds DescricaoEvento for each given alarm that has an event, using two bulk reads
        /// instead of one read per alarm. It changes the passed objects and returns the same list.
        /// </summary>
        public IEnumerable<VeiculoAlarme> ConsultaUltimosAlarmesDispositivoMemoriaPorVeiculo(List<VeiculoAlarme> lstVeiculoAlarme)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Distinct keeps the IN lists short when several alarms share an event. Alarms
                // without an event are left out of both lists.
                List<int> codVeiculosAlarmes = lstVeiculoAlarme.Where(v => v.CodigoAlarmeEvento.HasValue).Select(v => v.Codigo).Distinct().ToList();
                List<int> codAlarmesEventos = lstVeiculoAlarme.Where(v => v.CodigoAlarmeEvento.HasValue).Select(v => v.CodigoAlarmeEvento.Value).Distinct().ToList();
                // Both reads are materialised up front, so the loop below works in memory only.
                List<VeiculoAlarmeInfDin> infDins = objetoPersistencia.ObjetoDoContexto.VeiculoAlarmeInfDin.Where(inf => codVeiculosAlarmes.Contains(inf.CodigoVeiculosAlarmes.Value)).ToList();
                List<AlarmeEvento> infoEventos = objetoPersistencia.ObjetoDoContexto.AlarmeEvento.Where(e => codAlarmesEventos.Contains(e.Codigo)).ToList();

                foreach (var item in lstVeiculoAlarme)
                {
                    if (item.CodigoAlarmeEvento.HasValue)
                    {
                        // Pairs an alarm's information rows with its event rows. Row j of one
                        // array goes with row j of the other, so their order decides which label
                        // meets which value.
                        VeiculoAlarmeInfDin[] resultado = infDins.Where(i => i.CodigoVeiculosAlarmes == item.Codigo).ToArray();
                        AlarmeEvento[] infoEvento = infoEventos.Where(i => i.Codigo == item.CodigoAlarmeEvento).ToArray();


                        // Text is built only when both counts match. For an alarm with two event
                        // rows but one information row, DescricaoEvento is left unchanged.
                        if (infoEvento.Count() == resultado.Count())
                        {
                            for (int j = 0; j < infoEvento.Count(); j++)
                            {
                                // Lines are joined with a newline after the first. For example,
                                // event rows with labels "Speed" and "Door" and values "80" and
                                // "open" give "Speed 80\nDoor open" when DescricaoEvento starts as
                                // null.
                                item.DescricaoEvento += (item.DescricaoEvento != null ? "\n" : "") + infoEvento[j].ParametroMensagem + " " + resultado[j].Informacao;
                            }
                        }
                        else
                        {
                            // Writes the alarm code on a count mismatch. Debug.WriteLine is
                            // compiled only into builds that define DEBUG.
                            Debug.WriteLine(item.Codigo);
                        }
                    }
                }

                // Returns the same list instance the caller passed in, now enriched.
                return lstVeiculoAlarme;
            }
        }

        /// <summary>
        /// Runs the paged vehicle search procedure with every filter from FiltroPesquisaVeiculo. It
        /// keeps one row per vehicle, taken from the rows the procedure returns.
        /// </summary>
        public List<VeiculoItemGrid> ConsultarVeiculos(FiltroPesquisaVeiculo filtro, BuscarPor buscarPor, int limite, int offset, ParametroOrdenacao[] ordem)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(_acessoRede, _areaConfiguracaoProcesso))
            {
                // Text filters that are blank or whitespace become DBNull. Any other text is
                // wrapped in % for substring matching, so "ABC" is sent as "%ABC%". The list
                // filters are passed as text, or as DBNull when null.
                var parametros = new List<SqlParameter>
                {
                    new SqlParameter("@Status", SqlDbType.SmallInt) { Value = filtro.Status },
                    new SqlParameter("@IsAtencao", SqlDbType.Bit) { Value = filtro.IsAtencao },
                    new SqlParameter("@IsBloquado", SqlDbType.Bit) { Value = filtro.IsBloqueado },
                    new SqlParameter("@ApenasBase", SqlDbType.Int) { Value = filtro.ObterApenasBase },
                    new SqlParameter("@TipoPosicionamento", SqlDbType.NVarChar) { Value = filtro.TipoPosicionamento ?? (object)DBNull.Value },
                    new SqlParameter("@IncluirSubordinados", SqlDbType.Bit) { Value = filtro.IncluirSubordinados },
                    new SqlParameter("@IdentificacaoVeiculo", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.IdentificacaoVeiculo) ? (object)DBNull.Value : "%" + filtro.IdentificacaoVeiculo + "%" },
                    new SqlParameter("@ChassiResumido", SqlDbType.VarChar, 8) { Value = string.IsNullOrWhiteSpace(filtro.Chassi) ? (object)DBNull.Value : "%" + filtro.Chassi + "%" },
                    new SqlParameter("@ChassiCompleto", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.Chassi) ? (object)DBNull.Value : "%" + filtro.Chassi + "%" },
                    new SqlParameter("@NumeroFrota", SqlDbType.VarChar, 100) { Value = string.IsNullOrWhiteSpace(filtro.NumeroFrota) ? (object)DBNull.Value : "%" + filtro.NumeroFrota + "%" },
                    new SqlParameter("@NumeroEquipamento", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.NumeroEquipamento) ? (object)DBNull.Value : "%" + filtro.NumeroEquipamento + "%" },
                    new SqlParameter("@Placa", SqlDbType.VarChar, 10) { Value = string.IsNullOrWhiteSpace(filtro.Placa) ? (object)DBNull.Value : "%" + filtro.Placa + "%" },
                    new SqlParameter("@RegistroManual", SqlDbType.Bit) { Value = filtro.RegistroManual },
                    new SqlParameter("@Sigla", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.Sigla) ? (object)DBNull.Value : "%" + filtro.Sigla + "%" },
                    new SqlParameter("@Simcard", SqlDbType.VarChar, 12) { Value = string.IsNullOrWhiteSpace(filtro.Simcard) ? (object)DBNull.Value : "%" + filtro.Simcard + "%" },
                    new SqlParameter("@Situacao", SqlDbType.VarChar) { Value = filtro.Situacao ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosMovimento", SqlDbType.VarChar) { Value = filtro.ListagemDispositivosMovimento ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosQueNaoEstaPosicoesManuais", SqlDbType.VarChar) { Value = filtro.ListaDispositivosQueNaoEstaPosicoesManuais ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosAta", SqlDbType.VarChar) { Value = filtro.ListaDispositivosAta ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosUltimaPosicao", SqlDbType.VarChar) { Value = filtro.ListaDispositivosUltimaPosicao ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosEventos", SqlDbType.VarChar) { Value = filtro.ListaDispositivosEventos ?? (object)DBNull.Value },
                    new SqlParameter("@IncluirSemClienteGrupo", SqlDbType.Bit) { Value = filtro.PertenceAlgumGrupo },
                    new SqlParameter("@CodigosDispositivos", SqlDbType.VarChar) { Value = filtro.ListaDispositivosPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosAcessos", SqlDbType.VarChar) { Value = filtro.ListaAcessosPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosFrotas", SqlDbType.VarChar) { Value = filtro.ListaFrotasPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosLinhas", SqlDbType.VarChar) { Value = filtro.ListaLinhasPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosPontoParada", SqlDbType.VarChar) { Value = filtro.ListaPontosParadaPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosMacroSetores", SqlDbType.VarChar) { Value = filtro.ListaMacroSetoresPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosSetores", SqlDbType.VarChar) { Value = filtro.ListaSetoresPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosAreasMonitoradas", SqlDbType.VarChar) { Value = filtro.ListaAreasMonitoradasPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosTipoOperacaoJornada", SqlDbType.VarChar) { Value = filtro.ListaTipoOperacaoJornadaPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosOperacoes", SqlDbType.VarChar) { Value = filtro.ListaOperacoesPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosJornadaOperacao", SqlDbType.VarChar) { Value = filtro.ListaJornadaOperacaoPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosServico", SqlDbType.VarChar) { Value = filtro.ListaServicosPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosPercurso", SqlDbType.VarChar) { Value = filtro.ListaDispositivosPercurso ?? (object)DBNull.Value },
                    new SqlParameter("@Limit", SqlDbType.Int) { Value = limite },
                    new SqlParameter("@Offset", SqlDbType.Int) { Value = offset },
                    new SqlParameter("@Order", SqlDbType.VarChar) { Value = ordem.FirstOrDefault().Ordem ?? (object)DBNull.Value },
                    new SqlParameter("@Colunayy", SqlDbType.VarChar) { Value = ordem.FirstOrDefault().Coluna ?? (object)DBNull.Value },
                    new SqlParameter("@IdentificacaoIpRastreamento", SqlDbType.VarChar) { Value = filtro.ListaIpsRastreamento ?? (object)DBNull.Value },
                    new SqlParameter("@Imeis", SqlDbType.VarChar) { Value = string.IsNullOrWhiteSpace(filtro.Imeis) ? (object)DBNull.Value : filtro.Imeis },
                    new SqlParameter("@DataInicio", SqlDbType.DateTime) { Value = filtro.DataInicio },
                    new SqlParameter("@DataFim", SqlDbType.DateTime) { Value = filtro.DataFim },
                    new SqlParameter("@TipoFiltroUltimoPosicionamento", SqlDbType.VarChar, 100) { Value = filtro.TipoFiltroUltimoPosicionamento ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosEventosComplemenares", SqlDbType.VarChar) { Value = filtro.ListaDispositivosEventosComplemenares ?? (object)DBNull.Value },

                    ManipuladorCSVs.GerarSqlParameter("@CodigosGrupoEconomico", SqlDbType.VarChar, filtro.ListaGruposEconomicosPermitidos),
                };

                // @CodigosVeiculos is added after the list above. That still works because
                // SqlQuery binds parameters by the names used in the EXECUTE text.
                if (filtro.CodigosVeiculosBuscadosEmLote != null)
                    parametros.Add(ManipuladorCSVs.GerarSqlParameter("@CodigosVeiculos", SqlDbType.VarChar, filtro.CodigosVeiculosBuscadosEmLote.ToList()));
                else
                    parametros.Add(new SqlParameter("@CodigosVeiculos", SqlDbType.VarChar) { Value = DBNull.Value });

                // The timeout is applied before the procedure runs, so long searches are bound by
                // the configured value.
                if (this._areaConfiguracaoProcesso != null)
                    objetoPersistencia.ConexaoEF.Database.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;

                // Only the first ParametroOrdenacao sets @Order and @Colunayy. Rows are grouped by
                // vehicle, and the first row with no device link, or with both a link and a
                // device, is kept. Example: vehicle 7 with rows (link 3, device 0) and (link 0)
                // keeps the second row; if only the first row existed, the group would yield null.
                List<VeiculoItemGrid> veiculos = objetoPersistencia.ConexaoEF.Database.SqlQuery<VeiculoItemGrid>("EXECUTE dbo.spu_Veiculo__Consultar @Status, @IsAtencao, @IsBloquado, @ApenasBase, @TipoPosicionamento, @IncluirSubordinados, @IdentificacaoVeiculo, @ChassiResumido, @ChassiCompleto, @NumeroFrota, @NumeroEquipamento, @Placa, @RegistroManual, @Sigla, @Simcard, @Situacao, @DispositivosMovimento, @DispositivosQueNaoEstaPosicoesManuais, @DispositivosAta, @DispositivosUltimaPosicao, @DispositivosEventos, @IncluirSemClienteGrupo, @CodigosDispositivos, @CodigosVeiculos, @CodigosGrupoEconomico, @CodigosAcessos, @CodigosFrotas, @CodigosLinhas, @CodigosPontoParada, @CodigosMacroSetores, @CodigosSetores, @CodigosAreasMonitoradas, @CodigosTipoOperacaoJornada, @CodigosOperacoes, @CodigosJornadaOperacao, @CodigosServico, @DispositivosPercurso, @Limit, @Offset, @Order, @Colunayy, @IdentificacaoIpRastreamento, @Imeis, @DataInicio, @DataFim, @TipoFiltroUltimoPosicionamento, @DispositivosEventosComplemenares", parametros.ToArray()).GroupBy(x => x.CodigoVeiculo).Select(x => x.FirstOrDefault(v => v.CodigoVeiculoDispositivo == 0 || (v.CodigoVeiculoDispositivo > 0 && v.CodigoDispositivo > 0))).ToList();

                // Removes the vehicles whose rows all failed the test above. A page can therefore
                // hold fewer items than limite.
                if (veiculos.Any(x => x == null))
                    veiculos.RemoveAll(x => x == null);

                return veiculos;
            }
        }

        /// <summary>
        /// Counts the vehicles matching the same filters as ConsultarVeiculos, using the total
        /// procedure, which takes no paging or ordering parameters.
        /// </summary>
        public int ConsultarTotalVeiculos(FiltroPesquisaVeiculo filtro, BuscarPor buscarPor)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(_acessoRede, _areaConfiguracaoProcesso))
            {
                var parametros = new List<SqlParameter>
                {
                    new SqlParameter("@Status", SqlDbType.SmallInt) { Value = filtro.Status },
                    new SqlParameter("@IsAtencao", SqlDbType.Bit) { Value = filtro.IsAtencao },
                    new SqlParameter("@IsBloquado", SqlDbType.Bit) { Value = filtro.IsBloqueado },
                    new SqlParameter("@ApenasBase", SqlDbType.Int) { Value = filtro.ObterApenasBase },
                    new SqlParameter("@TipoPosicionamento", SqlDbType.NVarChar) { Value = filtro.TipoPosicionamento ?? (object)DBNull.Value },
                    new SqlParameter("@IncluirSubordinados", SqlDbType.Bit) { Value = filtro.IncluirSubordinados },
                    new SqlParameter("@IdentificacaoVeiculo", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.IdentificacaoVeiculo) ? (object)DBNull.Value : "%" + filtro.IdentificacaoVeiculo + "%" },
                    new SqlParameter("@ChassiResumido", SqlDbType.VarChar, 8) { Value = string.IsNullOrWhiteSpace(filtro.Chassi) ? (object)DBNull.Value : "%" + filtro.Chassi + "%" },
                    new SqlParameter("@ChassiCompleto", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.Chassi) ? (object)DBNull.Value : "%" + filtro.Chassi + "%" },
                    new SqlParameter("@NumeroFrota", SqlDbType.VarChar, 100) { Value = string.IsNullOrWhiteSpace(filtro.NumeroFrota) ? (object)DBNull.Value : "%" + filtro.NumeroFrota + "%" },
                    new SqlParameter("@NumeroEquipamento", SqlDbType.VarChar, 50) { Value = string.IsNullOrWhiteSpace(filtro.NumeroEquipamento) ? (object)DBNull.Value : "%" + filtro.NumeroEquipamento + "%" },
                    new SqlParameter("@Placa", SqlDbType.VarChar, 10) { Value = string.IsNullOrWhiteSpace(filtro.Placa) ? (object)DBNull.Value : "%" + filtro.Placa + "%" },
                    new SqlParameter("@RegistroManual", SqlDbType.Bit) { Value = filtro.RegistroManual },
                    new SqlParameter("@Sigla", SqlDbType.VarChar) { Value = string.IsNullOrWhiteSpace(filtro.Sigla) ? (object)DBNull.Value : "%" + filtro.Sigla + "%" },
                    new SqlParameter("@Simcard", SqlDbType.VarChar) { Value = string.IsNullOrWhiteSpace(filtro.Simcard) ? (object)DBNull.Value : "%" + filtro.Simcard + "%" },
                    new SqlParameter("@Situacao", SqlDbType.VarChar) { Value = filtro.Situacao ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosMovimento", SqlDbType.VarChar) { Value = filtro.ListagemDispositivosMovimento ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosQueNaoEstaPosicoesManuais", SqlDbType.VarChar) { Value = filtro.ListaDispositivosQueNaoEstaPosicoesManuais ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosAta", SqlDbType.VarChar) { Value = filtro.ListaDispositivosAta ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosUltimaPosicao", SqlDbType.VarChar) { Value = filtro.ListaDispositivosUltimaPosicao ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosEventos", SqlDbType.VarChar) { Value = filtro.ListaDispositivosEventos ?? (object)DBNull.Value },
                    new SqlParameter("@IncluirSemClienteGrupo", SqlDbType.Bit) { Value = filtro.PertenceAlgumGrupo },
                    new SqlParameter("@CodigosDispositivos", SqlDbType.VarChar) { Value = filtro.ListaDispositivosPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosAcessos", SqlDbType.VarChar) { Value = filtro.ListaAcessosPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosFrotas", SqlDbType.VarChar) { Value = filtro.ListaFrotasPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosLinhas", SqlDbType.VarChar) { Value = filtro.ListaLinhasPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosPontoParada", SqlDbType.VarChar) { Value = filtro.ListaPontosParadaPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosMacroSetores", SqlDbType.VarChar) { Value = filtro.ListaMacroSetoresPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosSetores", SqlDbType.VarChar) { Value = filtro.ListaSetoresPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosAreasMonitoradas", SqlDbType.VarChar) { Value = filtro.ListaAreasMonitoradasPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosTipoOperacaoJornada", SqlDbType.VarChar) { Value = filtro.ListaTipoOperacaoJornadaPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosOperacoes", SqlDbType.VarChar) { Value = filtro.ListaOperacoesPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosJornadaOperacao", SqlDbType.VarChar) { Value = filtro.ListaJornadaOperacaoPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@CodigosServico", SqlDbType.VarChar) { Value = filtro.ListaServicosPesquisa ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosPercurso", SqlDbType.VarChar) { Value = filtro.ListaDispositivosPercurso ?? (object)DBNull.Value },
                    new SqlParameter("@IdentificacaoIpRastreamento", SqlDbType.VarChar) { Value = filtro.ListaIpsRastreamento ?? (object)DBNull.Value },
                    new SqlParameter("@Imeis", SqlDbType.VarChar) { Value = string.IsNullOrWhiteSpace(filtro.Imeis) ? (object)DBNull.Value : filtro.Imeis },
                    new SqlParameter("@DataInicio", SqlDbType.DateTime) { Value = filtro.DataInicio },
                    new SqlParameter("@DataFim", SqlDbType.DateTime) { Value = filtro.DataFim },
                    new SqlParameter("@TipoFiltroUltimoPosicionamento", SqlDbType.VarChar, 100) { Value = filtro.TipoFiltroUltimoPosicionamento ?? (object)DBNull.Value },
                    new SqlParameter("@DispositivosEventosComplemenares", SqlDbType.VarChar) { Value = filtro.ListaDispositivosEventosComplemenares ?? (object)DBNull.Value }
                };

                // Unlike ConsultarVeiculos, a null list of economic groups is sent as DBNull
                // rather than passed to the CSV helper.
                if (filtro.ListaGruposEconomicosPermitidos != null)
                    parametros.Add(ManipuladorCSVs.GerarSqlParameter("@CodigosGrupoEconomico", SqlDbType.VarChar, filtro.ListaGruposEconomicosPermitidos));
                else
                    parametros.Add(new SqlParameter("@CodigosGrupoEconomico", SqlDbType.VarChar) { Value = DBNull.Value });

                if (filtro.CodigosVeiculosBuscadosEmLote != null)
                    parametros.Add(ManipuladorCSVs.GerarSqlParameter("@CodigosVeiculos", SqlDbType.VarChar, filtro.CodigosVeiculosBuscadosEmLote.ToList()));
                else
                    parametros.Add(new SqlParameter("@CodigosVeiculos", SqlDbType.VarChar) { Value = DBNull.Value });

                if (this._areaConfiguracaoProcesso != null)
                    objetoPersistencia.ConexaoEF.Database.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;
                // FirstOrDefault reads the single count from the procedure. If the procedure
                // returned no row, the result would be 0.
                int total = objetoPersistencia.ConexaoEF.Database.SqlQuery<int>("EXECUTE dbo.spu_Veiculo__ConsultarTotal @Status, @IsAtencao, @IsBloquado, @ApenasBase, @TipoPosicionamento, @IncluirSubordinados, @IdentificacaoVeiculo, @ChassiResumido, @ChassiCompleto, @NumeroFrota, @NumeroEquipamento, @Placa, @RegistroManual, @Sigla, @Simcard, @Situacao, @DispositivosMovimento, @DispositivosQueNaoEstaPosicoesManuais, @DispositivosAta, @DispositivosUltimaPosicao, @DispositivosEventos, @IncluirSemClienteGrupo, @CodigosDispositivos, @CodigosVeiculos, @CodigosGrupoEconomico, @CodigosAcessos, @CodigosFrotas, @CodigosLinhas, @CodigosPontoParada, @CodigosMacroSetores, @CodigosSetores, @CodigosAreasMonitoradas, @CodigosTipoOperacaoJornada, @CodigosOperacoes, @CodigosJornadaOperacao, @CodigosServico, @DispositivosPercurso, @IdentificacaoIpRastreamento, @Imeis, @DataInicio, @DataFim, @TipoFiltroUltimoPosicionamento, @DispositivosEventosComplemenares", parametros.ToArray()).FirstOrDefault();

                return total;
            }
        }

        /// <summary>
        /// For each vehicle, reports the client codes linked through VeiculosCliente rows in
        /// ClienteResponsavelReferencia.
        /// </summary>
        public IEnumerable<GrupoControle> ConsultarGruposPorCodigoVeiculo(List<int> codigosVeiculos)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Drops codes of zero or below and duplicates before the IN list is built.
                IEnumerable<int> codigosGrupos = codigosVeiculos.Where(x => x > 0).Select(e => e).Distinct();

                // Rows whose Tipo is the VeiculosCliente name count as Cliente; every other Tipo
                // counts as Referencia. Grouping is by vehicle.
                return (from crr in objetoPersistencia.ObjetoDoContexto.ClienteResponsavelReferencia
                        where codigosGrupos.Contains(crr.CodigoVeiculo.Value)
                        group new { TipoReferencia = crr.Tipo == TipoReferenciaCliente.VeiculosCliente.ToString() ? TipoReferencia.Cliente : TipoReferencia.Referencia, crr.CodigoCliente }
                        by crr.CodigoVeiculo.Value into g

                        select new GrupoControle()
                        {
                            // TipoReferencia is Cliente if any row in the group is a client row,
                            // otherwise Referencia. Codigos holds only client codes. Example:
                            // vehicle 5 with a client row for 10 and another row for 20 gives
                            // Cliente and [10]; with only the second row it gives Referencia and
                            // an empty array.
                            CodigoVeiculo = g.Key,
                            TipoReferencia = g.Where(x => x.TipoReferencia == TipoReferencia.Cliente).ToList().Count() != 0 ? TipoReferencia.Cliente : TipoReferencia.Referencia,
                            Codigos = g.Where(x => x.TipoReferencia == TipoReferencia.Cliente).Select(c => c.CodigoCliente).ToArray()
                        }).ToList();
            }
        }

        /// <summary>
        /// Mirror of ConsultarGruposPorCodigoVeiculo: it reports reference codes from the rows that
        /// are not VeiculosCliente rows.
        /// </summary>
        public IEnumerable<GrupoControle> ConsultarReferenciasPorCodigoVeiculo(List<int> codigosVeiculos)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                IEnumerable<int> codigosRerefencias = codigosVeiculos.Where(x => x > 0).Select(e => e).Distinct();

                return (from crr in objetoPersistencia.ObjetoDoContexto.ClienteResponsavelReferencia
                        where codigosRerefencias.Contains(crr.CodigoVeiculo.Value)
                        group new { TipoReferencia = crr.Tipo == TipoReferenciaCliente.VeiculosCliente.ToString() ? TipoReferencia.Cliente : TipoReferencia.Referencia, crr.CodigoReferencia }
                        by crr.CodigoVeiculo.Value into g

                        select new GrupoControle()
                        {
                            // TipoReferencia is Referencia when any non-client row exists,
                            // otherwise Cliente. Codigos then holds the CodigoReferencia values of
                            // those rows, or is empty.
                            CodigoVeiculo = g.Key,
                            TipoReferencia = g.Where(x => x.TipoReferencia == TipoReferencia.Referencia).ToList().Count() != 0 ? TipoReferencia.Referencia : TipoReferencia.Cliente,
                            Codigos = g.Where(x => x.TipoReferencia == TipoReferencia.Referencia).Select(r => r.CodigoReferencia).ToArray()
                        }).ToList();
            }
        }

        /// <summary>
        /// Returns the codes of the vehicles the caller may access, given the allowed clients and
        /// reference groups. ListaGruposControlePermitidosAcesso must not be null, because Where is
        /// called on it.
        /// </summary>
        public List<VeiculoManutencao> ObterDadosVeiculosManutencoes(ParametrosConsultaDadosManutencao parametros)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Starts from every vehicle. With an empty permission list, neither filter below
                // applies and all vehicles come back.
                IQueryable<Veiculo> veiculos = from v in objetoPersistencia.ObjetoDoContexto.Veiculo select v;

                List<ReferenciaForma> referencias = parametros.ListaGruposControlePermitidosAcesso;

                List<ReferenciaForma> clientes = referencias.Where(r => r.TipoReferencia == TipoReferencia.Cliente).ToList();

                // Client permissions keep only the vehicles linked to those clients through
                // VeiculosCliente rows. The subquery stays an IQueryable, so EF runs it on the
                // server.
                if (clientes.Count > 0)
                {
                    List<int> clientesPermitidos = clientes.Select(r => r.CodigoTipo).ToList();

                    IQueryable<int?> veiculosCliente = from crr in objetoPersistencia.ObjetoDoContexto.ClienteResponsavelReferencia
                                                       where clientesPermitidos.Contains(crr.CodigoCliente.Value) && crr.Tipo == TipoReferenciaCliente.VeiculosCliente.ToString()
                                                       select crr.CodigoVeiculo;

                    veiculos = from v in veiculos where veiculosCliente.Contains(v.Codigo) select v;
                }

                // Group permissions filter the set already narrowed by clients, so when both kinds
                // are present a vehicle must satisfy both. Matching here does not look at Tipo.
                List<ReferenciaForma> grupos = referencias.Where(r => r.TipoReferencia == TipoReferencia.Referencia).ToList();

                if (grupos.Count > 0)
                {
                    List<int> gruposPermitidos = grupos.Select(r => r.CodigoTipo).ToList();

                    IQueryable<int?> veiculosReferencia = from crr in objetoPersistencia.ObjetoDoContexto.ClienteResponsavelReferencia
                                                          where gruposPermitidos.Contains(crr.CodigoReferencia.Value)
                                                          select crr.CodigoVeiculo;

                    veiculos = from v in veiculos where veiculosReferencia.Contains(v.Codigo) select v;
                }

                // Projects only the code, and Distinct removes repeats before loading.
                IQueryable<VeiculoManutencao> query = from v in veiculos
                                                      select new VeiculoManutencao()
                                                      {
                                                          Codigo = v.Codigo
                                                      };
                return query.Distinct().ToList();
            }
        }

        /// <summary>
        /// Returns the distinct vehicle and operation pairs found in LinhaVeiculo for the given
        /// vehicles.
        /// </summary>
        public IEnumerable<OperacaoVinculadaVeiculo> ConsultarOperacoesPorVeiculos(List<int> codigosVeiculos)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Reading .Value assumes CodigoVeiculo and CodigoOperacao are filled on the
                // matching rows.
                return (from r in objetoPersistencia.ObjetoDoContexto.LinhaVeiculo where codigosVeiculos.Contains(r.CodigoVeiculo.Value) select new OperacaoVinculadaVeiculo() { CodigoVeiculo = r.CodigoVeiculo.Value, CodigoOperacao = r.CodigoOperacao.Value }).Distinct().ToArray();
            }
        }

        /// <summary>
        /// Selects the given vehicles that are due for a periodic check: those never checked, or
        /// last checked at or before horarioMovimentacao.
        /// </summary>
        public IEnumerable<VeiculoPeriodico> ConsultarVeiculosPeriodico(List<int> codigosVeiculos, DateTime horarioMovimentacao)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // A null DataConsultaUltimaPosicao counts as due. Example: with
                // horarioMovimentacao at 10:00, a vehicle last checked at 09:59 is returned and
                // one checked at 10:01 is not.
                return (from v in objetoPersistencia.ObjetoDoContexto.Veiculo
                        where
                            codigosVeiculos.Contains(v.Codigo)
                            && (v.DataConsultaUltimaPosicao.HasValue == false || v.DataConsultaUltimaPosicao.Value <= horarioMovimentacao)
                        select new VeiculoPeriodico()
                        {
                            Codigo = v.Codigo,
                            CodigoDispositivo = v.CodigoDispositivo
                        }).ToArray();
            }
        }

        /// <summary>
        /// Adds the three sensor status texts of each vehicle's device to the objects passed in,
        /// and returns the same list.
        /// </summary>
        public IEnumerable<VeiculoPeriodico> ConsultarVeiculosPeriodicoComDispositivo(List<VeiculoPeriodico> veiculosPeriodico)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // Vehicles without a positive device code are left out of the lookup, and their
                // sensor fields are not touched.
                List<int> codigosDispositivos = veiculosPeriodico.Where(x => x.CodigoDispositivo > 0).Select(x => x.CodigoDispositivo.Value).ToList();

                // One read loads every status row for these devices, and the matching below is
                // done in memory.
                List<DispositivoStatusSensores> dispositivosStatus = objetoPersistencia.ObjetoDoContexto.DispositivoStatusSensores.Where(t => codigosDispositivos.Contains(t.CodigoDispositivo.Value)).ToList();

                // ForEach changes the caller's objects in place instead of building new ones.
                veiculosPeriodico.ForEach(delegate (VeiculoPeriodico d)
                {
                    // When a device has several status rows, the first one loaded wins.
                    var status = dispositivosStatus.FirstOrDefault(t => t.CodigoDispositivo == d.CodigoDispositivo);
                    if (status != null)
                    {
                        // A null status becomes string.Empty, so later string work on these fields
                        // does not meet null.
                        d.StatusSensor1 = status.StatusSensor1 ?? string.Empty;
                        d.StatusSensor2 = status.StatusSensor2 ?? string.Empty;
                        d.StatusSensor3 = status.StatusSensor3 ?? string.Empty;
                    }
                });

                // The same list instance comes back, now carrying the sensor texts.
                return veiculosPeriodico;
            }
        }

        /// <summary>
        /// Loads every alarm whose DataHoraAlarme lies between midnight of the given date and
        /// 23:59:00 of that date, both inclusive.
        /// </summary>
        public IEnumerable<VeiculoAlarme> MostrarParaConciliacaoVeiculosAlarmes(DateTime data)
        {
            using (Contexto.VeiculosGenerico.SessaoEFDados objetoPersistencia = new Contexto.VeiculosGenerico.SessaoEFDados(this._acessoRede, this._areaConfiguracaoProcesso))
            {
                // The upper bound is midnight of the next day minus one minute. An alarm stamped
                // 23:59:30, for example, falls outside the range.
                return (from a in objetoPersistencia.ConsultarPor<Contexto.VeiculosGenerico.Entidades.VeiculoAlarme>()
                        where a.DataHoraAlarme >= data.Date && a.DataHoraAlarme <= data.Date.AddDays(1).AddMinutes(-1)
                        select a).ToList();
            }
        }

        /// <summary>
        /// Lists the vehicle codes that the termometer procedure returns for the given devices and
        /// time span, using the reader path of AcessoRede instead of EF.
        /// </summary>
        public List<int> ListarVeiculosTermometro(List<int> dispositivos, DateTime inicio, DateTime fim)
        {
            // The timeout is set on the shared command before the procedure runs.
            if (this._areaConfiguracaoProcesso != null)
                _acessoRede.sqlCommand.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;

            // Device codes are sent as a comma-joined string, so [4, 9] becomes "4,9". The values
            // are written into the named parameters held by AcessoRede.
            _acessoRede.parametrosConsulta["@dispositivos"].Valor = string.Join(",", dispositivos);
            _acessoRede.parametrosConsulta["@inicio"].Valor = inicio;
            _acessoRede.parametrosConsulta["@fim"].Valor = fim;

            EnumeradoBD<MetodosConsultaBD>.TipoEnumerado metodoConsulta = MetodosConsultaBD.MostrarRapido;

            #region Executa SQL:

            // The reader is disposed by the using block once the loop ends or an exception is
            // thrown.
            using (SqlForEachReader<Int32> resultado = this._acessoRede.ExecutaSQLSelect<Int32>(metodoConsulta, "[dbo].[spu_Veiculo__ListarPorDispositivoTermometro]"))
            {
                List<int> retorno = new List<int>();
                // Each row gives one Int32, read in the order the procedure returns the rows.
                while (resultado.Read())
                {
                    retorno.Add(resultado.LerInt32());
                }
                return retorno;
            }

            #endregion Executa SQL:
        }

        /// <summary>
        /// Same pattern as ListarVeiculosTermometro, but the procedure also receives a comma-joined
        /// list of note codes for the unloading-time query.
        /// </summary>
        public List<int> ListarVeiculosTempoDescarga(List<int> dispositivos, List<int> notas, DateTime inicio, DateTime fim)
        {
            if (this._areaConfiguracaoProcesso != null)
                _acessoRede.sqlCommand.CommandTimeout = this._areaConfiguracaoProcesso.TimeOut;

            // Both lists are joined with commas, so notes [1, 2, 3] are sent as "1,2,3".
            _acessoRede.parametrosConsulta["@dispositivos"].Valor = string.Join(",", dispositivos);
            _acessoRede.parametrosConsulta["@notas"].Valor = string.Join(",", notas);
            _acessoRede.parametrosConsulta["@inicio"].Valor = inicio;
            _acessoRede.parametrosConsulta["@fim"].Valor = fim;

            EnumeradoBD<MetodosConsultaBD>.TipoEnumerado metodoConsulta = MetodosConsultaBD.MostrarRapido;

            #region Executa SQL:

            using (SqlForEachReader<Int32> resultado = this._acessoRede.ExecutaSQLSelect<Int32>(metodoConsulta, "[dbo].[spu_Veiculo__ListarPorDispositivoTempoDescarga]"))
            {
                List<int> retorno = new List<int>();
                while (resultado.Read())
                {
                    retorno.Add(resultado.LerInt32());
                }
                return retorno;
            }

            #endregion Executa SQL:
        }

        /// <summary>
        /// Reuses ConsultarGruposPorCodigoVeiculo but copies only CodigoVeiculo and Codigos.
        /// </summary>
        public IEnumerable<GrupoControle> ConsultarGruposVeiculosAlarmes(List<int> codigosVeiculos)
        {
            return (from g in this.ConsultarGruposPorCodigoVeiculo(codigosVeiculos)
                    select new GrupoControle()
                    {
                        // TipoReferencia is not copied, so it keeps the default value of
                        // GrupoControle.
                        CodigoVeiculo = g.CodigoVeiculo,
                        Codigos = g.Codigos
                    }).ToList();
        }
        #endregion Métodos Públicos

        #region Métodos privados

        /// <summary>
        /// Preenche o campo informações da entidade veiculoAlarme com base em
        /// informações da base em memória
        /// </summary>
        /// <param name="alarmesBaseMemoria"></param>
        /// <param name="objetoPersistencia"></param>
        /// <param name="alarmesEvento"></param>
        private void InformacaoEventoMemoriaAlarmeDIn(ref List<VeiculoAlarme> alarmesBaseMemoria, System.Data.Entity.DbSet<VeiculoAlarmeInfDin> objetoPersistencia, System.Data.Entity.DbSet<AlarmeEvento> alarmesEvento)
        {
            //codigos dos veiculos alarmes de onde vamos extrair as informacoes
            var codigosVeiculoAlarme = new List<int>();
            // Only alarms with an event get their information rows loaded.
            foreach (var item in alarmesBaseMemoria)
            {
                if (item.CodigoAlarmeEvento.HasValue)
                    codigosVeiculoAlarme.Add(item.Codigo);
            }

            // Runs one query per alarm code and gathers the rows into a single in-memory list.
            var listaInformacoes = new List<VeiculoAlarmeInfDin>();
            var informacoes = objetoPersistencia.AsQueryable();
            // ToList inside the lambda runs each query at once, so every alarm code costs one
            // database round trip.
            codigosVeiculoAlarme.ForEach(c => listaInformacoes.AddRange(informacoes.Where(inf => inf.CodigoVeiculosAlarmes == c).ToList()));

            //carregando a lista de todos eventos que possuem informacoes dinamicas
            var listaParamAlarmes = (
                from p in alarmesEvento
                select new
                {
                    // Loads all alarm events, not only those of the loaded alarms; the paired list
                    // is narrowed in memory by event code below.
                    p.Codigo,
                    p.Descricao,
                    p.OrdemInformacaoVeiculoAlarmeInfDin
                }).Distinct().ToList();

            //para cada alarme evento, buscar as informacoes dinamicas
            alarmesBaseMemoria.ForEach(delegate (VeiculoAlarme va)
            {
                // An alarm without an event matches no event rows and has no information rows, so
                // both counts are 0 and nothing is appended.
                var informacoesVeiculoAlarme = listaInformacoes.Where(i => i.CodigoVeiculosAlarmes == va.Codigo).ToArray();

                // Event rows and information rows are paired by position, so the order in which
                // each list was loaded decides the pairing.
                var info = listaParamAlarmes.Where(p => p.Codigo == va.CodigoAlarmeEvento).ToArray();
                // Informacoes is built only when both counts match; with a mismatch the alarm
                // keeps whatever Informacoes it had.
                if (info.Count() == informacoesVeiculoAlarme.Count())
                {
                    // Entries are joined with ", " after the first. Example: labels "Speed" and
                    // "Door" with values "80" and "open" give "Speed 80, Door open" when
                    // Informacoes starts as null.
                    for (int i = 0; i < info.Count(); i++)
                        va.Informacoes += (va.Informacoes != null ? ", " : "") + info[i].Descricao + " " + informacoesVeiculoAlarme[i].Informacao;
                }
            });
        }

        #endregion Métodos privados

        #endregion Métodos

        #region Métodos Auxiliares

        /// <summary>
        /// Row shape for the two thread procedures. SqlQuery fills it by matching column names to
        /// these property names.
        /// </summary>
        private sealed class ResumoVeiculoAlarmeThread
        {
            public int CodigoVeiculo { get; set; }
            public int TotalRastreamentoGeral { get; set; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only drops the AcessoRede reference; nothing on AcessoRede itself is disposed here.
        /// </summary>
        public void Dispose()
        {
            // After this, every method that opens a session passes a null AcessoRede, and the
            // reader-based methods would fail when they touch _acessoRede.
            _acessoRede = null;
        }

        #endregion
    }
}
