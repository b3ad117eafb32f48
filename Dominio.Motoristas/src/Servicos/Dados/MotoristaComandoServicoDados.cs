/*
 * Turns vehicle alarms into driver convocations (ConvocacaoMotorista) and keeps their alarm links
 * (VinculoConvocacaoAlarme) in step as alarms are handled or edited. Convocation commands are
 * forwarded to the command bus and logged through ILogMotorista. The alarm entry points
 * (TratarAlarmes, EditarAlarmes, AoTratarAlarme, AoTratarAlarmeOperacao) first keep only alarms
 * whose type allows convocation. They then either repoint and flag existing links, or find or
 * create an open convocation for the alarm's driver and add a link to it. An alarm with no driver
 * is queued as a ProcessoConvocacao row, which ExecutarProcessoConvocacao and the cleanup methods
 * work through later. Each link insert or update recomputes the Reincidente count, and the
 * AoTratarAlarme methods dispose the instance when they finish.
 */
using Dominio.Geral.Especificacoes;
using Dominio.Motoristas.Configuracoes;
using Dominio.Motoristas.Enumeradores;
using Dominio.Motoristas.Especificacao;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Contexto.Motoristas.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using System.Configuration;
using TiposAlarme = Dominio.Motoristas.Enumeradores.TiposAlarme;

namespace Dominio.Motoristas.Servicos.Dados
{
    /// <summary>
    /// Implements the driver command data contract, IDisposable and the shared alarm-handling
    /// contract ITratamentoAlarmesDados. Entity access is split between a command service, used for
    /// load-for-update, Adicionar, Atualizar and Remover, and a query service used for read-only
    /// lookups. Raw SQL goes through Dapper.
    /// </summary>
    [ActiveClassUnityDados]
    public sealed class MotoristaComandoServicoDados :
        Contratos.Dados.IMotoristaComandoServicoDados, IDisposable, Dominio.Comum.Contratos.Dados.ITratamentoAlarmesDados
    {
        #region Atributos

        /// <summary>
        /// Command-side entity service. Entities that are changed are reloaded through it with
        /// CarregarPorCodigo before being modified and saved with Atualizar.
        /// </summary>
        private InfraEstrutura.Geral.Dominio.Contexto.IComandoEntidadesDominioServico<Contexto.Motoristas.DB.ContextoMotoristas> _servicoComandoBD = null;
        /// <summary>
        /// Read-side entity service, used for CarregarTodos lookups and for the
        /// CARREGAR_PROCESSO_CONVOCACAO procedure.
        /// </summary>
        private InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<Contexto.Motoristas.DB.ContextoMotoristas> _servicoConsultaBD = null;
        /// <summary>
        /// Set only by the first constructor. The methods that send bus commands rely on it, and
        /// Dispose skips it while it is null.
        /// </summary>
        private InfraEstrutura.BarramentoComando.Contratos.IBarramentoComando _barramentoComando = null;
        private Dominio.Motoristas.Log.ILogMotorista _logMotorista = null;
        /// <summary>
        /// Runs the hand-written SQL: queue cleanup, convocation invalidation, reincidence counts
        /// and the bulk REINCIDENTE update.
        /// </summary>
        private IRepositoryDapper _repositoryDapper;
        private Contratos.Dados.IMotoristaConsultaServidoDados _servicoConsultaMotorista;
        /// <summary>
        /// Used only to look up the driver's name by badge in GerarConvocacao. Dispose does not
        /// release it.
        /// </summary>
        private readonly Dominio.Comum.Contratos.Dados.IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Set to true by LimparProcessoConvocacao. While it stays false,
        /// ReiniciarProcessoConvocacao also runs the PROCESSANDO reset, so an instance does that
        /// reset at most once through that path.
        /// </summary>
        private bool ExecutouReinicioProcessoConvocacao = false;

        #endregion

        #region Construtores

        /// <summary>
        /// Full constructor that includes the command bus. Every bus-forwarding method needs an
        /// instance built this way.
        /// </summary>
        public MotoristaComandoServicoDados(
            InfraEstrutura.Geral.Dominio.Contexto.IComandoEntidadesDominioServico<Contexto.Motoristas.DB.ContextoMotoristas> servicoComandoBD,
            InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<Contexto.Motoristas.DB.ContextoMotoristas> servicoConsultaBD,
            InfraEstrutura.BarramentoComando.Contratos.IBarramentoComando barramentoComando,
            Dominio.Motoristas.Log.ILogMotorista logMotorista,
            Contratos.Dados.IMotoristaConsultaServidoDados servicoConsultaMotorista,
            Dominio.Comum.Contratos.Dados.IComumConsultaServicoDados servicoComum,
            IRepositoryDapper repositoryDapper)
        {
            _servicoComandoBD = servicoComandoBD;
            _servicoConsultaBD = servicoConsultaBD;
            _barramentoComando = barramentoComando;
            _logMotorista = logMotorista;
            _servicoConsultaMotorista = servicoConsultaMotorista;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Constructor without the command bus. _barramentoComando stays null, so only the
        /// alarm-linking and queue-maintenance methods are usable on such an instance.
        /// </summary>
        public MotoristaComandoServicoDados(
            InfraEstrutura.Geral.Dominio.Contexto.IComandoEntidadesDominioServico<Contexto.Motoristas.DB.ContextoMotoristas> servicoComandoBD,
            InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<Contexto.Motoristas.DB.ContextoMotoristas> servicoConsultaBD,
            Dominio.Motoristas.Log.ILogMotorista logMotorista,
            Contratos.Dados.IMotoristaConsultaServidoDados servicoConsultaMotorista,
            Dominio.Comum.Contratos.Dados.IComumConsultaServicoDados servicoComum,
            IRepositoryDapper repositoryDapper)
        {
            _servicoComandoBD = servicoComandoBD;
            _servicoConsultaBD = servicoConsultaBD;
            _logMotorista = logMotorista;
            _servicoConsultaMotorista = servicoConsultaMotorista;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;
        }

        #endregion

        #region Metodos Publicos  
        /// <summary>
        /// The codes in comando are used to find existing links, while veiculosTratados supplies
        /// the alarms to link. The work is shared with EditarAlarmes through
        /// TratarMultiplasVinculacoesAlarmes.
        /// </summary>
        public RespostaComando TratarAlarmes(List<int> comando, IEnumerable<VeiculoAlarme> veiculosTratados)
        {
            return TratarMultiplasVinculacoesAlarmes(comando, veiculosTratados);
        }

        /// <summary>
        /// Same path as TratarAlarmes. Editing differs only in which codes and alarms the caller
        /// passes in.
        /// </summary>
        public RespostaComando EditarAlarmes(List<int> comando, IEnumerable<VeiculoAlarme> veiculosEditados)
        {
            return TratarMultiplasVinculacoesAlarmes(comando, veiculosEditados);
        }

        /// <summary>
        /// Plain forward to the bus. Unlike EditarConfiguracaoConvocacao, any exception reaches the
        /// caller.
        /// </summary>
        public RespostaComando SalvarAlarmesPassiveisConvocacao(Especificacao.Comandos.SalvarAlarmesPassiveisConvocacaoComando comando)
        {
            return _barramentoComando.EnviarComando<Especificacao.Comandos.SalvarAlarmesPassiveisConvocacaoComando>(comando);
        }

        public RespostaComando SalvarAnexosConvocacao(Especificacao.Comandos.SalvarAnexosConvocacaoComando comando)
        {
            return _barramentoComando.EnviarComando<Especificacao.Comandos.SalvarAnexosConvocacaoComando>(comando);
        }

        public RespostaComando DeletaAnexoConvocacao(Especificacao.Comandos.DeletaAnexoConvocacaoComando comando)
        {
            return _barramentoComando.EnviarComando<Especificacao.Comandos.DeletaAnexoConvocacaoComando>(comando);
        }

        /// <summary>
        /// A bus exception is logged and turned into a failed RespostaComando that carries the
        /// exception message.
        /// </summary>
        public RespostaComando EditarConfiguracaoConvocacao(Especificacao.Comandos.EditarConfiguracaoConvocacaoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<Especificacao.Comandos.EditarConfiguracaoConvocacaoComando>(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                RespostaComando retorno = new RespostaComando();
                retorno.Sucesso = false;
                retorno.MensagemErro = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// The edit log is written only when the bus reports success. On an exception, an
        /// AlteracaoConvocacao activity is logged with the error text and a failed response is
        /// returned.
        /// </summary>
        public RespostaComando SalvarEdicaoConvocacao(Especificacao.Comandos.EditarConvocacaoMotoristaComando convocacao)
        {
            try
            {
                RespostaComando retorno = _barramentoComando.EnviarComando<Especificacao.Comandos.EditarConvocacaoMotoristaComando>(convocacao);

                if (retorno.Sucesso)
                    _logMotorista.GerarLogEdicaoConvocacao(convocacao);

                return retorno;
            }
            catch (Exception ex)
            {
                _logMotorista.GerarLog(convocacao.CodigoConvocacao, convocacao.CodigoUsuario, TipoAtividadeOperador.AlteracaoConvocacao, "ALTERAÇÃO EDIÇÃO CONVOCAÇÃO - Erro: " + ex.Message);
                Logger.Error(ex);
                RespostaComando retorno = new RespostaComando();
                retorno.Sucesso = false;
                retorno.MensagemErro = ex.Message;
                return retorno;
            }
        }

        public RespostaComando FinalizarConvocacao(Especificacao.Comandos.FinalizarConvocacaoMotoristaComando convocacao)
        {
            try
            {
                RespostaComando retorno = _barramentoComando.EnviarComando<Especificacao.Comandos.FinalizarConvocacaoMotoristaComando>(convocacao);

                if (retorno.Sucesso)
                    _logMotorista.GerarLogFinalizacaoConvocacao(convocacao);

                return retorno;
            }
            catch (Exception ex)
            {
                _logMotorista.GerarLog(convocacao.CodigoConvocacao, convocacao.CodigoUsuario, TipoAtividadeOperador.FinalizacaoConvocacao, "FINALIZAÇÃO CONVOCAÇÃO - Erro: " + ex.Message);
                Logger.Error(ex);
                RespostaComando retorno = new RespostaComando();
                retorno.Sucesso = false;
                retorno.MensagemErro = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// On success, the links of the reactivated convocation are resynchronised with their
        /// alarms before the reactivation log is written. An exception in that step also lands in
        /// the catch, so the caller gets Sucesso false even though the bus command has already run.
        /// </summary>
        public RespostaComando ReativarConvocacao(Especificacao.Comandos.ReativarConvocacaoComando comando)
        {
            try
            {
                RespostaComando retorno = _barramentoComando.EnviarComando<Especificacao.Comandos.ReativarConvocacaoComando>(comando);

                if (retorno.Sucesso)
                {
                    AtualizarInformacoesConvocacaoAlarmes(comando.CodigoConvocacao);
                    _logMotorista.GerarLogReativacaoConvocacao(comando);
                }

                return retorno;
            }
            catch (Exception ex)
            {
                _logMotorista.GerarLog(comando.CodigoConvocacao, comando.CodigoUsuario, TipoAtividadeOperador.ReativacaoConvocacao, "REATIVAÇÃO CONVOCAÇÃO - Erro: " + ex.Message);
                Logger.Error(ex);
                RespostaComando retorno = new RespostaComando();
                retorno.Sucesso = false;
                retorno.MensagemErro = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Same pattern as FinalizarConvocacao: the invalidation log is written only on success,
        /// and failures are logged with the error and returned as a failed response.
        /// </summary>
        public RespostaComando InvalidarConvocacao(Especificacao.Comandos.InvalidarConvocacaoMotoristaComando comando)
        {
            try
            {
                RespostaComando retorno = _barramentoComando.EnviarComando<Especificacao.Comandos.InvalidarConvocacaoMotoristaComando>(comando);

                if (retorno.Sucesso)
                    _logMotorista.GerarLogInvalidacaoConvocacao(comando);

                return retorno;
            }
            catch (Exception ex)
            {
                _logMotorista.GerarLog(comando.CodigoConvocacao, comando.CodigoUsuario, TipoAtividadeOperador.InvalidacaoConvocacao, "INVALIDAÇÃO CONVOCAÇÃO - Erro: " + ex.Message);
                Logger.Error(ex);
                RespostaComando retorno = new RespostaComando();
                retorno.Sucesso = false;
                retorno.MensagemErro = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Deletes queued ProcessoConvocacao rows whose alarm has no driver (null or empty
        /// MOTORISTA) and is at or before the age limit. For example, with the 30-day default and a
        /// current time of 2 p.m., rows for driverless alarms stamped at or before 2 p.m. thirty
        /// days earlier are removed. The limit is written into the SQL as text in yyyy-MM-dd
        /// HH:mm:ss form.
        /// </summary>
        public void ReiniciarProcessoConvocacao()
        {
            var dataLimite = string.Format("{0:yyyy-MM-dd HH:mm:ss}", GetDataLimite());

            string command = $@"DELETE FROM PROCESSO_CONVOCACAO WHERE CODIGO IN 
                        (
                            SELECT pc.CODIGO FROM PROCESSO_CONVOCACAO pc 
                            JOIN VEICULOS_ALARMES va ON pc.CODIGO_ALARME = va.CODIGO 
                            WHERE va.DATAHORA_ALARME <= '{dataLimite}' AND (va.MOTORISTA IS NULL OR va.MOTORISTA = '')
                            ORDER BY PC.CODIGO
                        );";
            _repositoryDapper.Execute(command);

            // The first call on an instance also resets the PROCESSANDO flags. Later calls skip it
            // because LimparProcessoConvocacao sets the flag.
            if (!ExecutouReinicioProcessoConvocacao)
            {
                LimparProcessoConvocacao();
            }
        }

        /// <summary>
        /// Puts every queue row with PROCESSANDO 'T' back to 'F', then records that the reset has
        /// run on this instance.
        /// </summary>
        public void LimparProcessoConvocacao()
        {
            string atualizarProcessoNaoIniciado = "UPDATE PROCESSO_CONVOCACAO SET PROCESSANDO = 'F' WHERE PROCESSANDO = 'T';";
            _repositoryDapper.Execute(atualizarProcessoNaoIniciado);
            ExecutouReinicioProcessoConvocacao = true;
        }

        /// <summary>
        /// Returns the current time minus the configured number of days. A setting of "10" gives
        /// ten days back. A missing, non-numeric, zero or negative setting leaves the parsed value
        /// at 0 or below, which falls back to 30 days. TryParse itself does not throw, so the catch
        /// only guards the rest of the body.
        /// </summary>
        private DateTime GetDataLimite()
        {
            int quantidadeDias;

            try
            {
                int.TryParse(ConfigurationManager.AppSettings["QuantidadeDiasLimpezaAlarmesConvocacao"], out quantidadeDias);
                return DateTime.Now.AddDays(quantidadeDias > 0 ? -quantidadeDias : -30);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return DateTime.Now.AddDays(-30);
            }
        }

        /// <summary>
        /// Batch size passed as TAKE to the queue procedure. It falls back to 1000 when the setting
        /// is missing, non-numeric or not positive.
        /// </summary>
        private int GetQuantidadeProcessosConvocacao()
        {
            int quantidadeProcesso;
            int.TryParse(ConfigurationManager.AppSettings["QuantidadeProcessoAlarmesConvocacao"], out quantidadeProcesso);
            return quantidadeProcesso > 0 ? quantidadeProcesso : 1000;
        }


        /// <summary>
        /// Works through one batch of queued alarms. Each row's alarm is reloaded and handled in
        /// one of four ways. If it is reversed (Estornado "T") or its status is not "F", the row is
        /// dropped. If it has since gained a driver, it is linked and the row is dropped. If it is
        /// still driverless, the row stays and an info line is logged. If the alarm no longer
        /// exists, the row is left untouched.
        /// </summary>
        public void ExecutarProcessoConvocacao()
        {
            var processosConvocacao = _servicoConsultaBD.ExecutarProcedure<ProcessoConvocacao>("CARREGAR_PROCESSO_CONVOCACAO",
                                                                                                 new Dictionary<string, object>
                                                                                                { 
                                                                                                        {"TAKE", GetQuantidadeProcessosConvocacao()}
                                                                                                });

            // A null or empty batch does nothing.
            if (processosConvocacao != null && processosConvocacao.Any())
            {
                foreach (ProcessoConvocacao conv in processosConvocacao)
                {
                    var alarme = _servicoConsultaBD.CarregarTodos<VeiculoAlarme>().AsQueryable().FirstOrDefault(r => r.Codigo == conv.CodigoAlarme);

                    if (alarme != null)
                    {
                        if (alarme.Estornado.Equals("T") || !alarme.Status.Equals("F"))
                            RemoveProcessoConvocacao(conv.Codigo);
                        else if (!string.IsNullOrWhiteSpace(alarme.Motorista))
                        {
                            // Linking happens before removal. If VincularAlarme throws, the
                            // exception leaves the method before RemoveProcessoConvocacao, so the
                            // row is still queued for the next run.
                            VincularAlarme(alarme);
                            RemoveProcessoConvocacao(conv.Codigo);
                        }
                        else
                            Logger.Info(string.Format("Alarme não removido. Codigo: {0}", conv.CodigoAlarme));
                    }
                }
            }
        }

        /// <summary>
        /// Set-based cleanup of the queue. It deletes rows whose alarm is reversed (ESTORNADO 'T'),
        /// has a STATUS other than 'F', or has NAOTELEMETRIA 'T'. This covers the same drop cases
        /// as ExecutarProcessoConvocacao plus the NAOTELEMETRIA flag.
        /// </summary>
        public void ExecutarRemocaoProcessoConvocacao()
        {
            var sql = @"DELETE FROM PROCESSO_CONVOCACAO PC 
                         WHERE PC.CODIGO_ALARME IN (
                            SELECT CODIGO FROM VEICULOS_ALARMES WHERE ESTORNADO = 'T' OR STATUS <> 'F' OR NAOTELEMETRIA = 'T') 
                         ORDER BY CODIGO";

            _repositoryDapper.Execute(sql);
        }


        /// <summary>
        /// Closes convocations with STATUS 'V' in which every linked alarm meets the TB1 filter.
        /// TB1 counts, per convocation, the links where the alarm has STATUS 'D' and NAOTELEMETRIA
        /// 'T' and the link has APAGADO 'T'; TB2 counts all of its links. The counts must match.
        /// For example, a convocation with 3 links, all matching, gets STATUS 'I', FINALIZADO 'T'
        /// and a closing timestamp, while one with only 2 of 3 matching is left alone. A
        /// convocation with no links never appears in TB1, so it is unchanged.
        /// </summary>
        public void InvalidarConvocacaoMotoristaQueSoTenhamAlarmesDeletados()
        {

            var sql = @"UPDATE CONVOCACOES_MOTORISTAS CM 
                            SET CM.STATUS = 'I', FINALIZADO = 'T', CM.DATA_FECHAMENTO = CURRENT_TIMESTAMP
                         WHERE CM.CODIGO IN (
                            SELECT TB1.CODIGO FROM (
                                SELECT CM.CODIGO, COUNT(*) AS QTD
                                FROM CONVOCACOES_MOTORISTAS CM
                                INNER JOIN VINCULOS_CONVOCACOES_ALARMES VCA ON VCA.CODIGO_CONVOCACAO = CM.CODIGO
                                INNER JOIN VEICULOS_ALARMES VA ON VA.CODIGO = VCA.CODIGO_ALARME
                                WHERE CM.STATUS = 'V'
                                  AND VA.STATUS = 'D'
                                  AND VA.NAOTELEMETRIA = 'T'
                                  AND VCA.APAGADO = 'T'
                                GROUP BY CM.CODIGO) AS TB1
                            INNER JOIN (
                                SELECT CM.CODIGO, COUNT(*) AS QTD
                                FROM CONVOCACOES_MOTORISTAS CM
                                INNER JOIN VINCULOS_CONVOCACOES_ALARMES VCA ON VCA.CODIGO_CONVOCACAO = CM.CODIGO
                                INNER JOIN VEICULOS_ALARMES VA ON VA.CODIGO = VCA.CODIGO_ALARME
                                GROUP BY CM.CODIGO
                            ) AS TB2 ON TB2.CODIGO = TB1.CODIGO
                        WHERE TB1.QTD = TB2.QTD) 
                        ORDER BY CM.CODIGO  ";

            _repositoryDapper.Execute(sql);
        }

        /// <summary>
        /// Removes one queue row by key through the command service. A key that no longer exists is
        /// a no-op.
        /// </summary>
        public void RemoveProcessoConvocacao(int chave)
        {
            ProcessoConvocacao proessoConvocacao = _servicoComandoBD.CarregarPorCodigo<ProcessoConvocacao>(chave);

            if (proessoConvocacao != null)
                _servicoComandoBD.Remover<ProcessoConvocacao>(proessoConvocacao);
        }

        /// <summary>
        /// Disposes each owned service once and nulls the field, so a second call does nothing. The
        /// bus is disposed through a cast to IDisposable. _repositoryDapper and _servicoComum are
        /// not touched.
        /// </summary>
        public void Dispose()
        {
            if (_servicoComandoBD != null)
            {
                _servicoComandoBD.Dispose();
                _servicoComandoBD = null;
            }

            if (_servicoConsultaBD != null)
            {
                _servicoConsultaBD.Dispose();
                _servicoConsultaBD = null;
            }

            if (_barramentoComando != null)
            {
                (_barramentoComando as IDisposable).Dispose();
                _barramentoComando = null;
            }

            if (_logMotorista != null)
            {
                _logMotorista.Dispose();
                _logMotorista = null;
            }

            if (_servicoConsultaMotorista != null)
            {
                _servicoConsultaMotorista.Dispose();
                _servicoConsultaMotorista = null;
            }
        }
        #endregion

        #region Métodos Privados  
        /// <summary>
        /// Loads the existing links for the given alarm codes; the list must not be null. Up to 50
        /// codes use a single specification query. Above 50, the list goes through Partition(50),
        /// and each resulting group becomes its own query, run in parallel.
        /// </summary>
        private List<VinculoConvocacaoAlarme> VerificarMultiplasVinculacoesAlarmes(List<int> codigosAlarmes)
        {
            List<VinculoConvocacaoAlarme> listaVinculoConvocacaoAlarme = new List<VinculoConvocacaoAlarme>();

            if (codigosAlarmes.Count > 50)
            {
                object objLock = new object();
                codigosAlarmes.Partition(50).AsParallel().ForAll(lista =>
                {

                    IEspecificacao<VinculoConvocacaoAlarme> spec = MotoristaEspecificacao.CarregarPorCodigosAlarmes(lista);

                    // List<T> is not thread-safe, so parallel results are appended under a lock.
                    // Their order in the result follows completion, not input order.
                    lock (objLock)
                        listaVinculoConvocacaoAlarme.AddRange(_servicoComandoBD.CarregarPorEspecificacoes<VinculoConvocacaoAlarme>(spec).ToList());
                });
            }
            else
            {
                IEspecificacao<VinculoConvocacaoAlarme> spec = MotoristaEspecificacao.CarregarPorCodigosAlarmes(codigosAlarmes);
                listaVinculoConvocacaoAlarme = _servicoComandoBD.CarregarPorEspecificacoes<VinculoConvocacaoAlarme>(spec).ToList();
            }


            return listaVinculoConvocacaoAlarme;
        }

        /// <summary>
        /// Returns every link whose CodigoAlarme equals the given code, read through the query
        /// service.
        /// </summary>
        private List<VinculoConvocacaoAlarme> VerificarVinculacaoAlarme(int codigoAlarme)
        {
            return 
                _servicoConsultaBD.CarregarTodos<VinculoConvocacaoAlarme>().AsQueryable().Where(r => r.CodigoAlarme == codigoAlarme).ToList();
        }

        /// <summary>
        /// An exception is logged and returned as a failed response with its message.
        /// </summary>
        private RespostaComando TratarMultiplasVinculacoesAlarmes(List<int> comando, IEnumerable<VeiculoAlarme> veiculosAlarme)
        {
            // Only alarms whose event type allows convocation go further. If none are left, the
            // method returns success without writing anything. When any link already exists for
            // the codes in comando, new links are added first and then the existing links are
            // updated. Otherwise only the status "F" alarms are linked. Alarms are always passed
            // in DataHoraAlarme order, so convocations and links are created in chronological
            // alarm order.
            try
            {
                IEnumerable<VeiculoAlarme> alarmesTratados = CarregarAlarmesPassiveisConvocacao(veiculosAlarme);

                if (alarmesTratados != null && alarmesTratados.Any())
                {
                    List<VinculoConvocacaoAlarme> listaVinculoConvocacaoAlarme = VerificarMultiplasVinculacoesAlarmes(comando);

                    if (listaVinculoConvocacaoAlarme.Count > 0)
                    {
                        // The insertion pass runs before the update pass.
                        // VerificarExistenciaAlarme can therefore still see the origin alarm
                        // linked to an open convocation before the update step repoints that link
                        // to the new alarm.
                        VerificarIncluisaoMultiplasVinculacoesAlarmes(alarmesTratados.OrderBy(r => r.DataHoraAlarme));
                        AtualizarMultiplasVinculacoesAlarmes(listaVinculoConvocacaoAlarme, alarmesTratados.OrderBy(r => r.DataHoraAlarme));
                    }
                    else
                        IncluirMultiplasVinculacoesAlarmes(alarmesTratados.OrderBy(r => r.DataHoraAlarme));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                RespostaComando retornoErro = new RespostaComando();
                retornoErro.Sucesso = false;
                retornoErro.MensagemErro = ex.Message;
                return retornoErro;
            }

            // Reached only when no exception occurred, including the case where nothing qualified.
            RespostaComando retorno = new RespostaComando();
            retorno.Sucesso = true;
            return retorno;
        }

        /// <summary>
        /// Single-alarm variant of TratarMultiplasVinculacoesAlarmes. comando is the alarm code
        /// used to find existing links. If links exist, they are updated; otherwise the alarm is
        /// linked when its status is "F". Every exception, including one from a null veiculoAlarme,
        /// is only logged, and the caller gets no result.
        /// </summary>
        private void TratarVinculacaoAlarme(int comando, VeiculoAlarme veiculoAlarme)
        {
            try
            {
                if (VerificarAlarmePassiveisConvocacao(veiculoAlarme))
                {
                    List<VinculoConvocacaoAlarme> listaVinculoConvocacaoAlarme = VerificarVinculacaoAlarme(comando);

                    if (listaVinculoConvocacaoAlarme != null && listaVinculoConvocacaoAlarme.Count > 0)
                        AtualizarVinculacaoAlarme(listaVinculoConvocacaoAlarme, veiculoAlarme);
                    else
                        IncluirVinculacaoAlarme(veiculoAlarme);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Status must equal "F" exactly (no trimming); anything else creates nothing.
        /// </summary>
        private void IncluirVinculacaoAlarme(VeiculoAlarme veiculoAlarme)
        {
            if (veiculoAlarme.Status.Equals("F"))
                VincularAlarme(veiculoAlarme);
        }

        /// <summary>
        /// For each existing link, the new alarm is the one whose CodigoAlarmeOrigem equals the
        /// link's current CodigoAlarme; with chronological input, the earliest such alarm wins. The
        /// link is repointed to that alarm's code and status. Links with no matching alarm are left
        /// untouched.
        /// </summary>
        private void AtualizarMultiplasVinculacoesAlarmes(List<VinculoConvocacaoAlarme> listaVinculoConvocacaoAlarme, IEnumerable<VeiculoAlarme> veiculosAlarme)
        {
            foreach (VinculoConvocacaoAlarme alarmeVinculado in listaVinculoConvocacaoAlarme)
            {
                VeiculoAlarme alarme = veiculosAlarme.FirstOrDefault(r => r.CodigoAlarmeOrigem.HasValue && r.CodigoAlarmeOrigem.Value == alarmeVinculado.CodigoAlarme);

                if (alarme != null)
                {
                    VinculoConvocacaoAlarme vinculoAlarmeConvocacao = _servicoComandoBD.CarregarPorCodigo<VinculoConvocacaoAlarme>(alarmeVinculado.Codigo);

                    vinculoAlarmeConvocacao.CodigoAlarme = alarme.Codigo;
                    vinculoAlarmeConvocacao.Status = alarme.Status;

                    // The convocation is loaded without a null check, so every link must reference
                    // an existing convocation.
                    ConvocacaoMotorista convocacaoMotorista = _servicoComandoBD.CarregarPorCodigo<ConvocacaoMotorista>(vinculoAlarmeConvocacao.CodigoConvocacaoMotorista);

                    // Deletion flags and logs apply only while the convocation is valid and not
                    // finalised. Otherwise the link is repointed and saved silently.
                    if (convocacaoMotorista.Status == StatusConvocacao.Valida.Descricao() && convocacaoMotorista.Finalizado == ConvocacaoFinalizada.Nao.Descricao())
                    {
                        // The status is trimmed here, so "F " with padding counts as "F". Any
                        // other status marks the link deleted with the current time, and "F"
                        // restores it.
                        if (alarme.Status.Trim() != "F")
                        {
                            vinculoAlarmeConvocacao.Apagado = CondicaoAlarmeVinculado.Apagado.Descricao();
                            vinculoAlarmeConvocacao.DataExclusao = DateTime.Now;
                        }
                        else
                        {
                            vinculoAlarmeConvocacao.Apagado = CondicaoAlarmeVinculado.NaoApagado.Descricao();
                            vinculoAlarmeConvocacao.DataExclusao = null;
                        }

                        // The link is saved before VerificarExclusaoConvocacao counts the
                        // convocation's non-deleted links, so that count includes this change.
                        _servicoComandoBD.Atualizar<VinculoConvocacaoAlarme>(vinculoAlarmeConvocacao);

                        if (vinculoAlarmeConvocacao.Apagado == CondicaoAlarmeVinculado.Apagado.Descricao())
                        {
                            GerarLogExclusaoAlarmeVinculacao(vinculoAlarmeConvocacao, alarme);
                            VerificarExclusaoConvocacao(vinculoAlarmeConvocacao.CodigoConvocacaoMotorista, alarme);
                        }
                        else
                            GerarLogAlteracaoAlarmeVinculacao(vinculoAlarmeConvocacao, alarme);
                    }
                    else
                        _servicoComandoBD.Atualizar<VinculoConvocacaoAlarme>(vinculoAlarmeConvocacao);

                    // Runs for every matched link, whichever branch was taken, and recomputes
                    // reincidence across all of the driver's convocations for this event type.
                    RecalcularReincidenciaAlarmesAtualizacao(vinculoAlarmeConvocacao.CodigoConvocacaoMotorista,
                                                             vinculoAlarmeConvocacao.CodigoAlarmeEvento);
                }
            }
        }

        /// <summary>
        /// Single-alarm update. A status "F" alarm whose origin alarm is still linked to an open
        /// valid convocation first gets a new link through VincularAlarme. Then every link in the
        /// list is repointed to this alarm. No origin matching is done here, unlike
        /// AtualizarMultiplasVinculacoesAlarmes.
        /// </summary>
        private void AtualizarVinculacaoAlarme(List<VinculoConvocacaoAlarme> listaVinculoConvocacaoAlarme, VeiculoAlarme veiculoAlarme)
        {
            if (veiculoAlarme.Status.Equals("F") && veiculoAlarme.CodigoAlarmeOrigem.HasValue && VerificarExistenciaAlarme(veiculoAlarme.CodigoAlarmeOrigem.Value))
                VincularAlarme(veiculoAlarme);

            foreach (VinculoConvocacaoAlarme vinculoAntigo in listaVinculoConvocacaoAlarme)
            {
                VinculoConvocacaoAlarme vinculoAlarmeConvocacao = _servicoComandoBD.CarregarPorCodigo<VinculoConvocacaoAlarme>(vinculoAntigo.Codigo);
                vinculoAlarmeConvocacao.CodigoAlarme = veiculoAlarme.Codigo;
                vinculoAlarmeConvocacao.Status = veiculoAlarme.Status;

                ConvocacaoMotorista convocacaoMotorista = _servicoComandoBD.CarregarPorCodigo<ConvocacaoMotorista>(vinculoAntigo.CodigoConvocacaoMotorista);

                // Same rules as the multi-alarm path: only a valid, unfinished convocation gets
                // the deleted or restored flag, the log, and the possible closing check.
                if (convocacaoMotorista.Status == StatusConvocacao.Valida.Descricao() && convocacaoMotorista.Finalizado == ConvocacaoFinalizada.Nao.Descricao())
                {
                    if (veiculoAlarme.Status.Trim() != "F")
                    {
                        vinculoAlarmeConvocacao.Apagado = CondicaoAlarmeVinculado.Apagado.Descricao();
                        vinculoAlarmeConvocacao.DataExclusao = DateTime.Now;
                    }
                    else
                    {
                        vinculoAlarmeConvocacao.Apagado = CondicaoAlarmeVinculado.NaoApagado.Descricao();
                        vinculoAlarmeConvocacao.DataExclusao = null;
                    }

                    _servicoComandoBD.Atualizar<VinculoConvocacaoAlarme>(vinculoAlarmeConvocacao);

                    if (vinculoAlarmeConvocacao.Apagado == CondicaoAlarmeVinculado.Apagado.Descricao())
                    {
                        GerarLogExclusaoAlarmeVinculacao(vinculoAlarmeConvocacao, veiculoAlarme);
                        VerificarExclusaoConvocacao(vinculoAlarmeConvocacao.CodigoConvocacaoMotorista, veiculoAlarme);
                    }
                    else
                        GerarLogAlteracaoAlarmeVinculacao(vinculoAlarmeConvocacao, veiculoAlarme);
                }
                else
                    _servicoComandoBD.Atualizar<VinculoConvocacaoAlarme>(vinculoAlarmeConvocacao);

                RecalcularReincidenciaAlarmesAtualizacao(vinculoAlarmeConvocacao.CodigoConvocacaoMotorista,
                                                         vinculoAlarmeConvocacao.CodigoAlarmeEvento);
            }
        }

        /// <summary>
        /// Chooses which status "F" alarms with a driver get new links; alarms without a driver are
        /// not queued here. An alarm is linked when it has no origin code, or when no link
        /// references its origin. It is also linked when its origin is linked to a convocation with
        /// Status "V" and Finalizado "F".
        /// </summary>
        private void VerificarIncluisaoMultiplasVinculacoesAlarmes(IEnumerable<VeiculoAlarme> veiculosAlarme)
        {
            List<VeiculoAlarme> listaAlertasPassiveisVinculacao = new List<VeiculoAlarme>();
            IEnumerable<VeiculoAlarme> alarmesTratados = veiculosAlarme.Where(r => r.Status.Equals("F") && !string.IsNullOrWhiteSpace(r.Motorista));

            if (alarmesTratados != null && alarmesTratados.Any())
            {
                foreach (VeiculoAlarme alarme in alarmesTratados)
                {
                    if (alarme.CodigoAlarmeOrigem.HasValue)
                    {
                        // Only the first link for the origin alarm is used to decide whether a
                        // lookup happened. The open-convocation check itself covers all links for
                        // that code.
                        VinculoConvocacaoAlarme alarmeOrigem = _servicoConsultaBD.CarregarTodos<VinculoConvocacaoAlarme>().AsQueryable().FirstOrDefault(r => r.CodigoAlarme == alarme.CodigoAlarmeOrigem.Value);

                        if (alarmeOrigem != null)
                        {
                            if (VerificarExistenciaAlarme(alarmeOrigem.CodigoAlarme))
                                listaAlertasPassiveisVinculacao.Add(alarme);
                        }
                        else
                            listaAlertasPassiveisVinculacao.Add(alarme);
                    }
                    else
                        listaAlertasPassiveisVinculacao.Add(alarme);
                }
            }

            if (listaAlertasPassiveisVinculacao.Count > 0)
                VincularAlarmes(listaAlertasPassiveisVinculacao);
        }

        /// <summary>
        /// Links every status "F" alarm. Those without a driver are queued in ProcessoConvocacao by
        /// VincularAlarmes.
        /// </summary>
        private void IncluirMultiplasVinculacoesAlarmes(IEnumerable<VeiculoAlarme> veiculosAlarme) => VincularAlarmes(veiculosAlarme.Where(r => r.Status.Equals("F")));

        /// <summary>
        /// True when the alarm code is linked to at least one convocation with Status "V" and
        /// Finalizado "F".
        /// </summary>
        private bool VerificarExistenciaAlarme(int codigoAlarme)
        {
            return (from c in _servicoConsultaBD.CarregarTodos<ConvocacaoMotorista>().AsQueryable()
                    join v in _servicoConsultaBD.CarregarTodos<VinculoConvocacaoAlarme>().AsQueryable() on c.Codigo equals v.CodigoConvocacaoMotorista
                    where c.Status.Equals("V") && c.Finalizado.Equals("F") && v.CodigoAlarme == codigoAlarme
                    select c.Codigo).Distinct().Count() > 0;
        }

        /// <summary>
        /// Null or empty input does nothing. Each alarm is handled like VincularAlarme: with a
        /// driver it gets a convocation and link, without one it gets a queue row.
        /// </summary>
        private void VincularAlarmes(IEnumerable<VeiculoAlarme> alarmes)
        {
            if (alarmes != null && alarmes.Any())
            {
                foreach (VeiculoAlarme alarme in alarmes)
                {
                    if (!string.IsNullOrWhiteSpace(alarme.Motorista))
                    {
                        ConvocacaoMotorista convocacaoMotorista = GerarConvocacao(alarme);
                        GravarAlarme(convocacaoMotorista, alarme);
                    }
                    else
                        GravarProcessoConvocacao(alarme);
                }
            }
        }

        /// <summary>
        /// With a driver, an open convocation is found or created and the alarm link is written.
        /// Without one, the alarm is queued for ExecutarProcessoConvocacao to retry later.
        /// </summary>
        private void VincularAlarme(VeiculoAlarme alarme)
        {
            if (!string.IsNullOrWhiteSpace(alarme.Motorista))
            {
                ConvocacaoMotorista convocacaoMotorista = GerarConvocacao(alarme);
                GravarAlarme(convocacaoMotorista, alarme);
            }
            else
                GravarProcessoConvocacao(alarme);
        }

        /// <summary>
        /// Loads the alarm types through Dapper, splitting the multi-mapped row on "CODIGO" and
        /// discarding the Operacoes part. It then keeps the event codes with PermitirConvocacao
        /// "T". For example, allowed codes {5, 7} with input events 5, 6 and 7 keep the alarms for
        /// 5 and 7. The filter is lazy and re-runs each time the result is enumerated.
        /// </summary>
        private IEnumerable<VeiculoAlarme> CarregarAlarmesPassiveisConvocacao(IEnumerable<VeiculoAlarme> veiculosAlarmes)
        {
            IEnumerable<TipoAlarmeMotorista> tiposAlarmes = _repositoryDapper.GetList<TipoAlarmeMotorista, Operacoes>(QueryDapper.QuadroConvocacoes.TiposAlarmesMotorista(false), (tipoAlarmeMotorista, operacoes) =>
            {
                return tipoAlarmeMotorista;
            }, null, "CODIGO");

            var codigoAlarmesEventos = tiposAlarmes.Where(r => r.PermitirConvocacao == "T").Select(r => r.CodigoAlarmeEvento).ToList();

            if (codigoAlarmesEventos != null && codigoAlarmesEventos.Count > 0)
                return veiculosAlarmes.Where(r => codigoAlarmesEventos.Contains(r.CodigoAlarmeEvento));
            else
                return new List<VeiculoAlarme>();
        }

        /// <summary>
        /// Single-alarm type check through the entity query service. It also requires the type's
        /// Apagado to be "F", and with no allowed types it returns false.
        /// </summary>
        private bool VerificarAlarmePassiveisConvocacao(VeiculoAlarme veiculoAlarme)
        {
            List<int> veiculosAlarmePermitir = _servicoConsultaBD.CarregarTodos<TipoAlarmeMotorista>().AsQueryable().Where(r => r.PermitirConvocacao == "T" && r.Apagado == "F").Select(r => r.CodigoAlarmeEvento).ToList();

            if (veiculosAlarmePermitir.Count > 0)
                return veiculosAlarmePermitir.Contains(veiculoAlarme.CodigoAlarmeEvento);
            else
                return false;
        }

        /// <summary>
        /// Finds the driver's open convocation for the alarm's company (no DataFechamento,
        /// Finalizado "F", Status "V"). If one exists, it is reloaded for update, its
        /// NumeroOcorrencias goes up by one (for example 2 to 3), and it is saved. The returned
        /// entity's Codigo is what GravarAlarme links to.
        /// </summary>
        private ConvocacaoMotorista GerarConvocacao(VeiculoAlarme alarme)
        {
            ConvocacaoMotorista convocacaoEncontrada = _servicoConsultaBD.CarregarTodos<ConvocacaoMotorista>().AsQueryable().
                                                                          FirstOrDefault(r => r.MatriculaMotorista == alarme.Motorista &&
                                                                                         r.CodigoEmpresa == alarme.CodigoEmpresa &&
                                                                                         r.DataFechamento == null &&
                                                                                         r.Finalizado == "F" &&
                                                                                         r.Status == "V");
            if (convocacaoEncontrada != null)
            {
                convocacaoEncontrada = _servicoComandoBD.CarregarPorCodigo<ConvocacaoMotorista>(convocacaoEncontrada.Codigo);
                convocacaoEncontrada.NumeroOcorrencias += 1;

                GerarLogAlteracaoConvocacao(convocacaoEncontrada, alarme);
                return _servicoComandoBD.Atualizar<ConvocacaoMotorista>(convocacaoEncontrada);
            }
            else
            {
                // A new convocation starts with one occurrence and opens now. The driver's name is
                // filled in only when the badge lookup returns a driver.
                ConvocacaoMotorista convocacao = new ConvocacaoMotorista()
                {
                    DataAbertura = DateTime.Now,
                    NumeroOcorrencias = 1,
                    MatriculaMotorista = alarme.Motorista,
                    CodigoEmpresa = alarme.CodigoEmpresa,
                    Status = StatusConvocacao.Valida.Descricao(),
                    Finalizado = ConvocacaoFinalizada.Nao.Descricao()
                };

                MotoristaTabVert motoristaTabVert = _servicoComum.CarregarMotoristaPorCracha(alarme.CodigoEmpresa, alarme.Motorista);
                if (motoristaTabVert != null)
                    convocacao.NomeMotorista = motoristaTabVert.Nome;

                // The open-convocation lookup is repeated after the name lookup. If one now
                // exists, it is incremented instead of adding a second open convocation for the
                // same driver and company.
                convocacaoEncontrada = _servicoConsultaBD.CarregarTodos<ConvocacaoMotorista>().AsQueryable().
                                                            FirstOrDefault(r => r.MatriculaMotorista == alarme.Motorista &&
                                                            r.CodigoEmpresa == alarme.CodigoEmpresa &&
                                                            r.DataFechamento == null &&
                                                            r.Finalizado == "F" &&
                                                            r.Status == "V");

                if (convocacaoEncontrada != null)
                {
                    convocacaoEncontrada = _servicoComandoBD.CarregarPorCodigo<ConvocacaoMotorista>(convocacaoEncontrada.Codigo);
                    convocacaoEncontrada.NumeroOcorrencias += 1;

                    GerarLogAlteracaoConvocacao(convocacaoEncontrada, alarme);
                    return _servicoComandoBD.Atualizar<ConvocacaoMotorista>(convocacaoEncontrada);
                }
                else
                {
                    ConvocacaoMotorista convocacaoMotorista = _servicoComandoBD.Adicionar<ConvocacaoMotorista>(convocacao);

                    GerarLogInclusaoConvocacao(convocacaoMotorista, alarme);
                    return convocacaoMotorista;
                }
            }
        }

        /// <summary>
        /// Builds and inserts the link for an alarm. Reincidente starts at 1 and is overwritten by
        /// the recalculation at the end. CodigoFCV comes from CodigoLinha, and Velocidade is stored
        /// as text or null. The operation code, vehicle identifier and occurrence description are
        /// filled only when their lookups succeed; otherwise they keep their defaults.
        /// </summary>
        private void GravarAlarme(ConvocacaoMotorista convocacaoMotorista, VeiculoAlarme alarme)
        {
            VinculoConvocacaoAlarme convocacaoAlarme = new VinculoConvocacaoAlarme
            {
                CodigoAlarmeEvento = alarme.CodigoAlarmeEvento,
                CodigoAlarme = alarme.Codigo,
                CodigoConvocacaoMotorista = convocacaoMotorista.Codigo,
                DataAlarme = alarme.DataHoraAlarme,
                Velocidade = alarme.Velocidade.HasValue ? alarme.Velocidade.Value.ToString() : null,
                Status = alarme.Status,
                Reincidente = 1,
                CodigoFCV = null
            };

            if (alarme.CodigoLinha != null)
                convocacaoAlarme.CodigoFCV = alarme.CodigoLinha.Value;

            convocacaoAlarme.CodigoVeiculo = alarme.CodigoVeiculo;
            convocacaoAlarme.CodigoEmpresa = alarme.CodigoEmpresa;
            convocacaoAlarme.Apagado = CondicaoAlarmeVinculado.NaoApagado.Descricao();
            convocacaoAlarme.DataExclusao = null;
            convocacaoAlarme.InformacoesAdicionais = GetInformacoesAdicionais(alarme);

            var tipoAlarmeMotorista = _servicoConsultaBD.CarregarTodos<TipoAlarmeMotorista>().AsQueryable().
                                                         FirstOrDefault(r => r.CodigoAlarmeEvento == alarme.CodigoAlarmeEvento &&
                                                         r.CodigoEmpresa == alarme.CodigoEmpresa);
            if (tipoAlarmeMotorista != null)
                convocacaoAlarme.CodigoOperacaoVeiculo = tipoAlarmeMotorista.CodigoOperacao;

            var veiculo = _servicoConsultaBD.CarregarTodos<Veiculo>().AsQueryable().FirstOrDefault(r => r.Codigo == alarme.CodigoVeiculo);
            if (veiculo != null)
                convocacaoAlarme.VeiculoIdentificador = veiculo.Identificador;

            var alarmeEvento = _servicoConsultaBD.CarregarTodos<AlarmeEvento>().AsQueryable().FirstOrDefault(r => r.Codigo == alarme.CodigoAlarmeEvento);
            if (alarmeEvento != null)
                convocacaoAlarme.Ocorrencia = alarmeEvento.DescricaoUsuario;

            // The entity returned by Adicionar is the one logged and recalculated, since it
            // carries the new link's Codigo.
            VinculoConvocacaoAlarme vinculacao = _servicoComandoBD.Adicionar<VinculoConvocacaoAlarme>(convocacaoAlarme);

            GerarLogInclusaoAlarmeConvocacao(vinculacao, alarme);
            RecalcularReincidenciaAlarmesInsercao(vinculacao.CodigoConvocacaoMotorista, vinculacao.CodigoAlarmeEvento);
        }


        /// <summary>
        /// Text stored in InformacoesAdicionais. Alarms without CodigoLinha take it from the
        /// matching VeiculoATelemetriaMotorista row, or an empty string. Alarms with CodigoLinha
        /// but no RegraOrigem get an empty string. Otherwise the alarm is reloaded with its
        /// terminal and dynamic info, which it must have in the database, and that detail is
        /// formatted by MotoristaConfiguracoes.
        /// </summary>
        private string GetInformacoesAdicionais(VeiculoAlarme alarme)
        {
            if (alarme.CodigoLinha.HasValue)
            {
                string informacoesAdicionais = string.Empty;
                if (alarme.RegraOrigem.HasValue)
                {
                    var detalhesAlarme = _servicoConsultaBD.CarregarTodos<VeiculoAlarme>(r => r.TerminalOcorrencia, x => x.VeiculosAlarmesInfDin).AsQueryable().FirstOrDefault(r => r.Codigo == alarme.Codigo);

                    // For an int-based enum, GetHashCode returns its underlying value, so this
                    // compares RegraOrigem with the FormacaoComboio value.
                    if (alarme.RegraOrigem.Value == TiposAlarme.FormacaoComboio.GetHashCode())
                    {
                        if (detalhesAlarme.VeiculosAlarmesInfDin != null)
                        {
                            List<VeiculoAlarmeInfDin> vini = detalhesAlarme.VeiculosAlarmesInfDin.ToList();
                            // Only exactly three dynamic entries are handled. Sorted by Codigo
                            // (for example 11, 12, 13), the Informacao of the first is parsed as a
                            // vehicle code; a non-numeric value makes Convert.ToInt32 throw. Any
                            // other count gives an empty string.
                            if (vini.Count == 3)
                            {
                                var vinis = vini.OrderBy(i => i.Codigo).Select(i => i.Informacao).ToArray();
                                int codigoVeiculo = Convert.ToInt32(vinis[0]);
                                var veiculoTerminal = _servicoConsultaBD.CarregarTodos<Veiculo>().AsQueryable().FirstOrDefault(r => r.Codigo == codigoVeiculo);

                                informacoesAdicionais = MotoristaConfiguracoes.ProcessaInformacaoAdicional(detalhesAlarme, veiculoTerminal);
                            }

                            return informacoesAdicionais;
                        }
                        else
                            return informacoesAdicionais;
                    }
                    else
                    {
                        informacoesAdicionais = MotoristaConfiguracoes.ProcessaInformacaoAdicional(detalhesAlarme);
                        return informacoesAdicionais;
                    }
                }
                else
                    return informacoesAdicionais;
            }
            else
            {
                var telemetriaMotorista = _servicoConsultaBD.CarregarTodos<VeiculoATelemetriaMotorista>().AsQueryable().IncludeMultiple(r => r.InformacoesDinamicas, r => r.Parametros).FirstOrDefault(r => r.CodigoAlarme == alarme.Codigo);

                if (telemetriaMotorista != null)
                    return !string.IsNullOrWhiteSpace(telemetriaMotorista.InformacoesAdicionais) ? telemetriaMotorista.InformacoesAdicionais : string.Empty;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Counts distinct finalised, valid convocations (FINALIZADO 'T', STATUS 'V') of the same
        /// driver that have a status 'F' link for this event type in the same company. A
        /// convocation counts only if it was opened on or after the global reincidence date, and,
        /// when the company has a ConfiguracaoConvocacao, within its PeriodoReincidencia days.
        /// Callers add 1. For example, a 90-day period with two such convocations returns 2, giving
        /// Reincidente 3.
        /// </summary>
        public int VerirficarReincidencia(int codigoConvocacaoMotorista, int codigoAlarmeEvento)
        {
            string dataInclusao = string.Empty;

            // The convocation must exist; its company and driver badge drive the whole query.
            ConvocacaoMotorista convocacaoBase = _servicoConsultaBD.CarregarPorCodigo<ConvocacaoMotorista>(codigoConvocacaoMotorista);
            // A null configured date becomes DateTime.MinValue, written as 0001-01-01 00:00:00,
            // which lets every opening date pass.
            DateTime dataReincidenciaAlarmes = MotoristaConfiguracoes.GetDataReincidenciaAlarmes() ?? DateTime.MinValue;
            string dataReincidencia = string.Format("{0:yyyy-MM-dd HH:mm:ss}", dataReincidenciaAlarmes);

            var configuracaoConvocacao = _servicoConsultaBD.CarregarTodos<ConfiguracaoConvocacao>().AsQueryable().FirstOrDefault(r => r.CodigoEmpresa == convocacaoBase.CodigoEmpresa);
            if (configuracaoConvocacao != null)
            {
                DateTime dataInclusaoConvocacao = DateTime.Now.AddDays(-configuracaoConvocacao.PeriodoReincidencia);
                string dataInclusaoConvocacaoFormatada = string.Format("{0:yyyy-MM-dd HH:mm:ss}", dataInclusaoConvocacao);
                dataInclusao = "AND c.DATA_ABERTURA >= '" + dataInclusaoConvocacaoFormatada + "'";
            }

            string sql = string.Format(@"SELECT c.CODIGO 
                         FROM CONVOCACOES_MOTORISTAS c
                         JOIN VINCULOS_CONVOCACOES_ALARMES v ON c.CODIGO = v.CODIGO_CONVOCACAO
                         WHERE v.CODIGO_ALARME_EVENTO = {0}
                         AND c.MATRICULA_MOTORISTA = @MatriculaMotorista AND v.CODIGO_EMPRESA = {1} 
                         AND v.STATUS = 'F' {2}
                         AND c.DATA_ABERTURA >= '{3}' AND C.STATUS = 'V'
                         AND c.FINALIZADO = 'T'",
                                         codigoAlarmeEvento,
                                         convocacaoBase.CodigoEmpresa,
                                         dataInclusao,
                                         dataReincidencia);

            // Only the badge is sent as a Dapper parameter; the numeric codes and dates are
            // formatted into the SQL text.
            IEnumerable<int> listaConvocacoes = _repositoryDapper.GetList<int>(sql, new { MatriculaMotorista = convocacaoBase.MatriculaMotorista }, true);

            return listaConvocacoes != null ? listaConvocacoes.Distinct().Count() : 0;
        }

        /// <summary>
        /// Gives every link of this convocation for the same event type the same Reincidente value
        /// in one UPDATE. The non-empty check keeps the IN list from being empty.
        /// </summary>
        private void RecalcularReincidenciaAlarmesInsercao(int codigoConvocacaoMotorista, int codigoAlarmeEvento)
        {
            IEspecificacao<VinculoConvocacaoAlarme> spec = MotoristaEspecificacao.CarregarPorConvocacaoAlarme(codigoConvocacaoMotorista, codigoAlarmeEvento);
            List<VinculoConvocacaoAlarme> listaAlarmesAtuais = _servicoComandoBD.CarregarPorEspecificacoes<VinculoConvocacaoAlarme>(spec).ToList();

            if (listaAlarmesAtuais != null && listaAlarmesAtuais.Count > 0)
            {
                int numeroReincidencia = VerirficarReincidencia(codigoConvocacaoMotorista, codigoAlarmeEvento) + 1;

                string sqlAtualizacao = string.Format(@"UPDATE VINCULOS_CONVOCACOES_ALARMES SET REINCIDENTE = {0} WHERE CODIGO IN ({1})", numeroReincidencia,
                                                     string.Join(",", listaAlarmesAtuais.Select(x => x.Codigo)));

                _repositoryDapper.Execute(sqlAtualizacao);
            }
        }

        /// <summary>
        /// Recomputes Reincidente for every link of this event type across all convocations
        /// returned for the driver's badge. Each link gets its own reincidence query, built from
        /// its own convocation. A convocation that no longer exists does nothing.
        /// </summary>
        private void RecalcularReincidenciaAlarmesAtualizacao(int codigoConvocacaoMotorista, int codigoAlarmeEvento)
        {
            ConvocacaoMotorista convocacao = _servicoComandoBD.CarregarPorCodigo<ConvocacaoMotorista>(codigoConvocacaoMotorista);

            if (convocacao != null)
            {
                IEspecificacao<ConvocacaoMotorista> spec = MotoristaEspecificacao.CarregarConvocacaoPorMatriculaMotorista(convocacao.MatriculaMotorista);
                List<ConvocacaoMotorista> convocacoesMotoristas = _servicoComandoBD.CarregarPorEspecificacoes<ConvocacaoMotorista>(spec).ToList();

                if (convocacoesMotoristas != null && convocacoesMotoristas.Count > 0)
                {
                    foreach (ConvocacaoMotorista convMot in convocacoesMotoristas)
                    {
                        IEspecificacao<VinculoConvocacaoAlarme> specVinc = MotoristaEspecificacao.CarregarPorConvocacaoAlarme(convMot.Codigo, codigoAlarmeEvento);
                        List<VinculoConvocacaoAlarme> listaAlarmesAtuais = _servicoComandoBD.CarregarPorEspecificacoes<VinculoConvocacaoAlarme>(specVinc).ToList();

                        if (listaAlarmesAtuais != null && listaAlarmesAtuais.Count > 0)
                        {
                            foreach (VinculoConvocacaoAlarme convocacoesAlarmes in listaAlarmesAtuais)
                            {
                                VinculoConvocacaoAlarme vinConvAlarm = _servicoComandoBD.CarregarPorCodigo<VinculoConvocacaoAlarme>(convocacoesAlarmes.Codigo);
                                vinConvAlarm.Reincidente = VerirficarReincidencia(convocacoesAlarmes.CodigoConvocacaoMotorista, convocacoesAlarmes.CodigoAlarmeEvento) + 1;
                                _servicoComandoBD.Atualizar(vinConvAlarm);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// existeConvocacao is true when the convocation has no non-deleted links left.
        /// NumeroOcorrencias drops by one but never below zero. If nothing remains, the convocation
        /// becomes invalid, closed now and finalised. The log is written before saving but from the
        /// already-changed entity, so it shows the new values.
        /// </summary>
        private void VerificarExclusaoConvocacao(int codigoConvocacao, VeiculoAlarme alarme)
        {
            string condicaoAlarmeVinculado = CondicaoAlarmeVinculado.NaoApagado.Descricao();

           bool existeConvocacao = (from c in _servicoConsultaBD.CarregarTodos<ConvocacaoMotorista>().AsQueryable()
                   join v in _servicoConsultaBD.CarregarTodos<VinculoConvocacaoAlarme>().AsQueryable() on c.Codigo equals v.CodigoConvocacaoMotorista
                   where c.Codigo == codigoConvocacao && v.Apagado == condicaoAlarmeVinculado
                   select v.Codigo).Count() == 0;

            ConvocacaoMotorista convocacao = _servicoComandoBD.CarregarPorCodigo<ConvocacaoMotorista>(codigoConvocacao);
            if (convocacao.NumeroOcorrencias > 0)
                convocacao.NumeroOcorrencias -= 1;

            if (existeConvocacao == true)
            {
                convocacao.Status = StatusConvocacao.Invalida.Descricao();
                convocacao.DataFechamento = DateTime.Now;
                convocacao.Finalizado = ConvocacaoFinalizada.Sim.Descricao();

                GerarLogExclusaoConvocacao(convocacao, alarme);
            }
            else
                GerarLogAlteracaoConvocacao(convocacao, alarme);

            _servicoComandoBD.Atualizar<ConvocacaoMotorista>(convocacao);
        }

        /// <summary>
        /// Resynchronises every link of a convocation with its current alarm. Status "F" or "D"
        /// (trimmed) keeps the link or restores it, and any other status marks it deleted now. A
        /// link whose alarm is missing keeps its flags, but its reincidence is still recomputed.
        /// </summary>
        private void AtualizarInformacoesConvocacaoAlarmes(int codigoConvocacao)
        {
            var spec = MotoristaEspecificacao.CarregarPorConvocacao(codigoConvocacao);
            List<VinculoConvocacaoAlarme> alarmesVinculados = _servicoComandoBD.CarregarPorEspecificacoes<VinculoConvocacaoAlarme>(spec).ToList();

            if (alarmesVinculados != null && alarmesVinculados.Count > 0)
            {
                foreach (VinculoConvocacaoAlarme vinconvalarme in alarmesVinculados)
                {
                    VinculoConvocacaoAlarme convocacoesAlarmes = _servicoComandoBD.CarregarPorCodigo<VinculoConvocacaoAlarme>(vinconvalarme.Codigo);

                    VeiculoAlarme alarme = _servicoComandoBD.CarregarPorCodigo<VeiculoAlarme>(vinconvalarme.CodigoAlarme);

                    if (alarme != null)
                    {
                        convocacoesAlarmes.Status = alarme.Status;

                        if (alarme.Status.Trim() == "F" || alarme.Status.Trim() == "D")
                        {
                            convocacoesAlarmes.Apagado = CondicaoAlarmeVinculado.NaoApagado.Descricao();
                            convocacoesAlarmes.DataExclusao = null;
                        }
                        else
                        {
                            convocacoesAlarmes.Apagado = CondicaoAlarmeVinculado.Apagado.Descricao();
                            convocacoesAlarmes.DataExclusao = DateTime.Now;
                        }
                    }

                    convocacoesAlarmes.Reincidente = VerirficarReincidencia(codigoConvocacao, vinconvalarme.CodigoAlarmeEvento) + 1;

                    _servicoComandoBD.Atualizar(convocacoesAlarmes);
                }
            }
        }

        /// <summary>
        /// The log helpers all key the entry by convocation code and take the acting user from the
        /// alarm's CodigoUsuario.
        /// </summary>
        private void GerarLogInclusaoConvocacao(ConvocacaoMotorista convocacao, VeiculoAlarme alarme)
        {
            _logMotorista.GerarLog(convocacao.Codigo, alarme.CodigoUsuario, TipoAtividadeOperador.InclusaoConvocacao, string.Format("Inclusão de Convocação - Código: {0} - Matrícula Motorista: {1} - Número Ocorrências: {2} ", convocacao.Codigo, convocacao.MatriculaMotorista, convocacao.NumeroOcorrencias) +
                                   "- Status: " + convocacao.Status);
        }

        private void GerarLogAlteracaoConvocacao(ConvocacaoMotorista convocacao, VeiculoAlarme alarme)
        {
            _logMotorista.GerarLog(convocacao.Codigo, alarme.CodigoUsuario, TipoAtividadeOperador.AlteracaoConvocacao, string.Format("Alteração de Convocação - Código: {0} - Matrícula Motorista: {1} - Número Ocorrências: {2} ", convocacao.Codigo, convocacao.MatriculaMotorista, convocacao.NumeroOcorrencias) +
                                   "- Status: " + convocacao.Status);
        }

        private void GerarLogExclusaoConvocacao(ConvocacaoMotorista convocacao, VeiculoAlarme alarme)
        {
            _logMotorista.GerarLog(convocacao.Codigo, alarme.CodigoUsuario, TipoAtividadeOperador.ExclusaoConvocacao, string.Format("Exclusão de Convocação - Código: {0} - Matrícula Motorista: {1} - Número Ocorrências: {2} ", convocacao.Codigo, convocacao.MatriculaMotorista, convocacao.NumeroOcorrencias) +
                                   "- Status: " + convocacao.Status + " - Finalizado: " + convocacao.Finalizado);
        }

        /// <summary>
        /// Logged right after insertion, so the Reincidente shown is the initial 1, before
        /// recalculation.
        /// </summary>
        private void GerarLogInclusaoAlarmeConvocacao(VinculoConvocacaoAlarme vinculacao, VeiculoAlarme alarme)
        {
            _logMotorista.GerarLog(vinculacao.CodigoConvocacaoMotorista, alarme.CodigoUsuario, TipoAtividadeOperador.InclusaoVinculacaoAlarme, string.Format("Inclusão de Alarme - Código Vinculação: {0} - Código Alarme: {1} - Status: {2} - ", vinculacao.Codigo, vinculacao.CodigoAlarme, vinculacao.Status) +
                                   string.Format("Reincidência: {0} - Ocorrência : {1}", vinculacao.Reincidente, vinculacao.Ocorrencia));
        }

        private void GerarLogAlteracaoAlarmeVinculacao(VinculoConvocacaoAlarme vinculacao, VeiculoAlarme alarme)
        {
            _logMotorista.GerarLog(vinculacao.CodigoConvocacaoMotorista, alarme.CodigoUsuario, TipoAtividadeOperador.AlteracaoVinculacaoAlarme, string.Format("Alteração de Alarme - Código Vinculação: {0} - Código Alarme: {1} - Status: {2} - ", vinculacao.Codigo, vinculacao.CodigoAlarme, vinculacao.Status) +
                                   string.Format("Reincidência: {0} - Ocorrência : {1}", vinculacao.Reincidente, vinculacao.Ocorrencia));
        }

        /// <summary>
        /// Logged under the AlteracaoVinculacaoAlarme activity type; only the message text marks it
        /// as a deletion.
        /// </summary>
        private void GerarLogExclusaoAlarmeVinculacao(VinculoConvocacaoAlarme vinculacao, VeiculoAlarme alarme)
        {
            _logMotorista.GerarLog(vinculacao.CodigoConvocacaoMotorista, alarme.CodigoUsuario, TipoAtividadeOperador.AlteracaoVinculacaoAlarme, string.Format("Exclusão de Alarme - Código Vinculação: {0} - Código Alarme: {1} - Status: {2} - Ocorrência : {3}", vinculacao.Codigo, vinculacao.CodigoAlarme, vinculacao.Status,
                                vinculacao.Ocorrencia));
        }

        /// <summary>
        /// For each alarm with status "A" or "I", removes the queue rows for the alarm's own code
        /// and for its origin code. The collected list is cleared after each alarm so rows are not
        /// removed twice. The first failure ends the loop; it is logged and the caller carries on
        /// linking.
        /// </summary>
        private void VerificarProcessoConvocacao(IEnumerable<VeiculoAlarme> alarmes)
        {
            try
            {
                var processoConvocacao = new List<ProcessoConvocacao>();

                var alarmesBloqDesBloq = alarmes.Where(r => r.Status.Equals("A") || r.Status.Equals("I"));

                foreach (var alarme in alarmesBloqDesBloq)
                {
                    //Processo Convocacao
                    processoConvocacao.AddRange(_servicoConsultaBD.CarregarTodos<ProcessoConvocacao>().AsQueryable().Where(r => r.CodigoAlarme == alarme.Codigo).ToList());

                    processoConvocacao.AddRange(_servicoConsultaBD.CarregarTodos<ProcessoConvocacao>().AsQueryable()
                                                                     .Where(r => alarme.CodigoAlarmeOrigem.HasValue && alarme.CodigoAlarmeOrigem.Value == r.CodigoAlarme).ToList());

                    if (processoConvocacao.Count > 0)
                    {
                        foreach (var proc in processoConvocacao)
                        {
                            var procRemoverConvoc = _servicoComandoBD.CarregarPorCodigo<ProcessoConvocacao>(proc.Codigo);
                            if (procRemoverConvoc != null)
                                _servicoComandoBD.Remover<ProcessoConvocacao>(procRemoverConvoc);
                        }
                        processoConvocacao.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// A queue row carries only the alarm code; ExecutarProcessoConvocacao rechecks that alarm
        /// later.
        /// </summary>
        private void GravarProcessoConvocacao(VeiculoAlarme alarme)
        {
            var processoConvocacao = new ProcessoConvocacao
            {
                CodigoAlarme = alarme.Codigo
            };

            _servicoComandoBD.Adicionar<ProcessoConvocacao>(processoConvocacao);
        }

        #endregion

        #region Tratamento Alarmes jde e granel

        /// <summary>
        /// For Tratamento, the treated codes serve both as link keys and as the alarms to link. For
        /// an edit, the edited codes (above zero) are the link keys and the new alarms (codes above
        /// zero) are linked. Stale queue rows for the new alarms are cleared first. The result of
        /// TratarMultiplasVinculacoesAlarmes is not inspected.
        /// </summary>
        public void AoTratarAlarme(List<AlarmeItemTratamento> listaAlarmesTratados, TiposTratamento Tipo, string urlOrigem)
        {
            try
            {
                List<int> codigosAlarmes = null;
                IEnumerable<VeiculoAlarme> alarmesTratados = null;

                if (Tipo.Equals(TiposTratamento.Tratamento))
                {
                    codigosAlarmes = listaAlarmesTratados.Select(r => r.CodigoAlarmeTratado).ToList();
                    alarmesTratados = _servicoConsultaBD.CarregarTodos<VeiculoAlarme>().AsQueryable().Where(r => codigosAlarmes.Contains(r.Codigo)).ToList();
                }
                else
                {
                    codigosAlarmes = listaAlarmesTratados.Where(r => r.CodigoAlarmeEditado > 0).Select(r => r.CodigoAlarmeEditado).ToList();

                    List<int> alarmesNovos = listaAlarmesTratados.Where(r => r.CodigoAlarmeNovo > 0).Select(r => r.CodigoAlarmeNovo).ToList();
                    alarmesTratados = _servicoConsultaBD.CarregarTodos<VeiculoAlarme>().AsQueryable().Where(r => alarmesNovos.Contains(r.Codigo)).ToList();
                    alarmesNovos = null;

                    VerificarProcessoConvocacao(alarmesTratados);
                }

                TratarMultiplasVinculacoesAlarmes(codigosAlarmes, alarmesTratados);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Runs even after a caught exception, so the instance cannot be used again after this
            // call.
            this.Dispose();
        }

        /// <summary>
        /// Single-alarm counterpart of AoTratarAlarme. For an edit, it loads the edited alarm, not
        /// the new one, clears that alarm's queue rows, and then links or updates it by its own
        /// code. The instance is disposed at the end in every case.
        /// </summary>
        public void AoTratarAlarmeOperacao(AlarmeItemTratamento alarmeTratado, TiposTratamento Tipo)
        {
            try
            {
                int codigoAlarme = 0;
                VeiculoAlarme veiculoAlarme = null;

                if (Tipo.Equals(TiposTratamento.Tratamento))
                {
                    codigoAlarme = alarmeTratado.CodigoAlarmeTratado;
                    veiculoAlarme = _servicoConsultaBD.CarregarPorCodigo<VeiculoAlarme>(codigoAlarme);
                }
                else
                {
                    codigoAlarme = alarmeTratado.CodigoAlarmeEditado;
                    veiculoAlarme = _servicoConsultaBD.CarregarPorCodigo<VeiculoAlarme>(codigoAlarme);

                    var alarmes = new List<VeiculoAlarme>() { veiculoAlarme };

                    VerificarProcessoConvocacao(alarmes);
                }

                TratarVinculacaoAlarme(codigoAlarme, veiculoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            this.Dispose();
        }

        #endregion
    }
}
