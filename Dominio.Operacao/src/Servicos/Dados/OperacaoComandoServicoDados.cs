/*
 * Routes operation commands to a chain of three services that the constructor builds. The DB
 * service sits at the bottom, the cache service wraps it together with the trip-sheet cache and
 * the RabbitMQ connection, and the event service wraps the cache service. All command methods
 * except two enter through the event service, so their data passes through the cache layer on its
 * way to the database. SalvarFormaReferencia and SalvarEdicaoFCV call the DB service directly.
 * Each command method catches any exception, logs it with Logger.Error, and returns null for
 * object results or false for boolean ones. The instance owns the three services and disposes them
 * together with the injected database context.
 */
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Especificacao.Comandos;
using Dominio.Operacao.ObjetoValor;
using Dalnolia.Infra.RabbitMQ.interfaces;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;


namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// Facade over the DB, cache and event services, where each call logs and returns null or false
    /// instead of throwing.
    /// </summary>
    [ActiveClassUnityDados]
    public class OperacaoComandoServicoDados : IOperacaoComandoServicoDados, IDisposable
    {
        /// <summary>
        /// Disposed by this class in Dispose after the services built over it, so it must stay
        /// usable for as long as any command can still be called.
        /// </summary>
        private IContextoComandoDominio<ContextoOperacao> _servicoBD;
        private ICache _cache;
        /// <summary>
        /// Handed only to the cache service at construction, so the trip-sheet cache is updated
        /// only through commands routed via the event service.
        /// </summary>
        private IOperacaoRalriLioCache _cacheTR;
       

        /// <summary>
        /// Built here and owned by this instance; the command methods never replace it, so every
        /// call reaches the same DB service.
        /// </summary>
        private OperacaoComandoServicoDadosBD _servicoComandoBD;
        private OperacaoComandoServicoDadosCache _servicoComandoCache;
        private OperacaoComandoServicoDadosEventos _servicoComandoEventos;
 
        public OperacaoComandoServicoDados(IContextoComandoDominio<ContextoOperacao> servicoBD,
                                            ICache cache,
                                            IOperacaoRalriLioCache cacheTR,
                                            IConnectionRabbitMQ connection,
                                            IRepositoryDapper repositoryDapper)
        {
            #region Inicializa Serviços
            _servicoBD = servicoBD;
            _cache = cache;
            _cacheTR = cacheTR;

            // Order matters: the cache service wraps the DB service and the event service wraps
            // the cache service.
            _servicoComandoBD = new OperacaoComandoServicoDadosBD(_servicoBD, repositoryDapper);
            // The cache layer receives the RabbitMQ connection as well as the DB service, so it
            // can publish as well as update the cache.
            _servicoComandoCache = new OperacaoComandoServicoDadosCache(_servicoComandoBD, _cacheTR, connection);
            // The event layer receives the same connection instance as the cache layer, so both
            // publish over one connection.
            _servicoComandoEventos = new OperacaoComandoServicoDadosEventos(_servicoComandoCache, connection);
            #endregion
        }

        #region "Conecatores RabbitMQ"


        /// <summary>
        /// A null return means either no result or a logged failure; callers cannot tell which.
        /// </summary>
        public VeiculoAlarme TratarAlarme(TratarAlarmeComando tratarAlarme)
        {
            try
            {
                // The result is whatever the event, cache and DB chain produces for this alarm.
                return _servicoComandoEventos.TratarAlarme(tratarAlarme);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public VeiculosAlarmesEditadosDE EditarAlarme(EditarAlarmeComando editarAlarme)
        {
            try
            {
                // Returns the edited-alarm data built further down the chain, or null when any
                // layer throws.
                return _servicoComandoEventos.EditarAlarme(editarAlarme);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public VeiculoAlarme TratarAlarmeComboio(TratarAlarmesComboioComando comando)
        {
            try
            {
                // Convoy variant of TratarAlarme, with the same null-on-failure contract.
                return _servicoComandoEventos.TratarAlarmeComboio(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public VeiculoAlarme EditarAlarmeComboio(EditarAlarmeComboioComando comandoEditarComboio)
        {
            try
            {
                // Convoy variant of EditarAlarme; unlike the single edit, it returns a
                // VeiculoAlarme rather than the edited-alarm type.
                return _servicoComandoEventos.EditarAlarmeComboio(comandoEditarComboio);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }


        public List<VeiculoAlarme> TratarGrupoAlarmes(List<TratarAlarmeComando> comandos)
        {
            try
            {
                // An exception anywhere in the batch makes the whole result null rather than a
                // partial list, so callers cannot tell which commands were applied.
                return _servicoComandoEventos.TratarGrupoAlarmes(comandos);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }

        }

        public List<VeiculosAlarmesEditadosDE> EditarGrupoAlarmes(List<EditarAlarmeComando> comandos)
        {
            try
            {
                // Same batch rule as TratarGrupoAlarmes: one failure anywhere yields null for the
                // whole list.
                return _servicoComandoEventos.EditarGrupoAlarmes(comandos);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }

        }

        #endregion

        /// <summary>
        /// Método Responsável pelas chamadas do Comando AlterarTerminaisQuebraPlanejamento no serviço do RabbitMQ
        /// </summary>
        /// <param name="comandos"></param>
        /// <returns></returns>
        public bool AlterarTerminaisQuebraPlanejamento(List<TerminalQuebraPlanejamentoComando> comandos)
        {
            try
            {
                // A false result can come either from the event service itself or from a caught
                // exception, and callers cannot tell which.
                return _servicoComandoEventos.AlterarTerminaisQuebraPlanejamento(comandos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Método Responsável pelas chamadas do Comando AlterarComandoTerminaisAdiantadoAtrasado no serviço do RabbitMQ
        /// </summary>
        /// <returns></returns>
        public bool AlterarTerminaisAdiantadoAtrasado(TerminalAdiantadoOuAtrasadoComando comando)
        {
            try
            {
                // Single-terminal variant; the same false-on-exception contract applies.
                return _servicoComandoEventos.AlterarTerminaisAdiantadoAtrasado(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Método Responsável pelas chamadas do Comando AlterarComandoTerminaisAdiantadoAtrasado no serviço do RabbitMQ
        /// </summary>
        /// <returns></returns>
        public bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<TerminalAdiantadoOuAtrasadoComando> comandos)
        {
            try
            {
                // List variant of AlterarTerminaisAdiantadoAtrasado; a failure on any item gives
                // false for the whole list.
                return _servicoComandoEventos.AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(comandos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Método Responsável pelas chamadas do Comando FinalizarFCV no serviço do RabbitMQ
        /// </summary>
        /// <returns></returns>
        public Contexto.Operacao.Entidades.LinhaTabela FinalizarFCV(FinalizarFCVComando comando)
        {
            try
            {
                // Returns the table row produced by finalizing the trip sheet, or null when any
                // layer throws.
                return _servicoComandoEventos.FinalizarFCV(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }



        /// <summary>
        /// Disposes in wrapper order, the outer services before the DB service and the injected
        /// context last.
        /// </summary>
        public void Dispose()
        {
            _servicoComandoCache.Dispose();
            _servicoComandoEventos.Dispose();
            _servicoComandoBD.Dispose();
            // The injected context is disposed as well, so any other holder of that same context
            // can no longer use it after this call.
            _servicoBD.Dispose();
        }

        /// <summary>
        /// Método Responsável pelas chamadas do Comando ManterFiltroUsuario no serviço do RabbitMQ
        /// </summary>
        /// <param name="filtroUsuario"></param>
        public bool ManterFiltroUsuario(Especificacao.Comandos.FiltroUsuarioComando filtroUsuario)
        {
            try
            {
                // Saves the user's filter through the full event chain; false stands for both a
                // refusal and a logged exception.
                return _servicoComandoEventos.ManterFiltroUsuario(filtroUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// Goes directly to the DB service, bypassing the cache and message layers.
        /// </summary>
        public InfraEstrutura.RespostaComando SalvarFormaReferencia(SalvarFormaReferenciaComando comando)
        {

            try
            {
                // A failure here yields null rather than a RespostaComando carrying an error, so
                // callers must check for null before reading the response.
                return _servicoComandoBD.SalvarFormaReferencia(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }



        public bool AprovarFCV(AprovarFCVComando comando)
        {
            try
            {
                // Approval runs through the event chain, so the cache layer sees it, unlike
                // SalvarEdicaoFCV, which goes straight to the database.
                return _servicoComandoEventos.AprovarFCV(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// Also goes directly to the DB service, so the trip-sheet cache is not updated here.
        /// </summary>
        public RespostaComando SalvarEdicaoFCV(SalvarEdicaoFCVComando comando)
        {
            try
            {
                return _servicoComandoBD.SalvarEdicaoFCV(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }


        public bool IncluirBI(IncluirBIComando comando)
        {
            try
            {
                // IncluirBI returns false on a caught exception, the same contract as the other
                // boolean commands.
                return _servicoComandoEventos.IncluirBI(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public bool SalvarEstruturaOriginalTerminais(List<CorrecaoTerminalComando> comandos)
        {
            try
            {
                // Saves the terminals' original structure for a list of corrections; one exception
                // gives false for the whole list.
                return _servicoComandoEventos.SalvarEstruturaOriginalTerminais(comandos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public bool ReverterEstruturaOriginalTerminais(List<ReverterCorrecaoTerminalComando> reversao)
        {
            try
            {
                // Counterpart of SalvarEstruturaOriginalTerminais; it takes the reversal commands
                // and follows the same false-on-exception rule.
                return _servicoComandoEventos.ReverterEstruturaOriginalTerminais(reversao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
    }
}
