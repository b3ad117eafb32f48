using AutoMapper;
using Contexto.Operacao.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Especificacao.Comandos;
using Dominio.Operacao.ObjetoValor;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// Wraps another IOperacaoComandoServicoDados. Each write goes to _servico first, and only its
    /// result is mirrored into the cached FCV through _cacheTR and published as a vehicle alarm
    /// event. Methods with no cache work just pass the call through.
    /// </summary>
    public class OperacaoComandoServicoDadosCache : IOperacaoComandoServicoDados
    {
        private readonly IOperacaoComandoServicoDados _servico;
        private readonly IOperacaoRalriLioCache _cacheTR;
        private readonly IPublishRabbitMQ prodVeiculo;

        /// <summary>
        /// Construtor para instanciar serviço de comandos do banco de dados
        /// </summary>
        /// <param name="servico">Serviço de comandos do banco de dados</param>
        /// <param name="cacheTR">Cache de acesso a troca de realizado trem</param>
        /// <param name="connection">Conexão com rabbituMQ</param>
        public OperacaoComandoServicoDadosCache(IOperacaoComandoServicoDados servico, IOperacaoRalriLioCache cacheTR, IConnectionRabbitMQ connection)
        {
            // The publisher is created by this instance and released in Dispose(true), so this
            // class owns it. _servico is disposed there as well, but _cacheTR never is.
            prodVeiculo = connection.CreatePublish(TipoMQ.ActiveMQVeiculo.Descricao());
            _servico = servico;
            _cacheTR = cacheTR;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _servico.Dispose();
                prodVeiculo.Dispose();
            }
        }

        [ExcludeFromCodeCoverage]
        ~OperacaoComandoServicoDadosCache()
        {
            // The finalizer passes false, so no managed members are touched; they may already have
            // been finalized by then.
            Dispose(false);
        }

        /// <summary>
        /// Trata o alarme de um veiculo
        /// </summary>
        /// <param name="comando">comando com as informações para tratar o alarme</param>
        /// <returns>Retorna o objeto VeiculoAlarme</returns>
        public VeiculoAlarme TratarAlarme(TratarAlarmeComando comando)
        {
            var alarmetratado = _servico.TratarAlarme(comando);
            if (alarmetratado != null && alarmetratado.CodigoLinha.HasValue && _cacheTR != null)
            {
                var quantidadeAlarmesOperacao = new QuantidadeAlarmesOperacao()
                {
                    CodigoVeiculo = alarmetratado.CodigoVeiculo,
                    StatusNovo = alarmetratado.Status,
                    StatusAntigo = alarmetratado.StatusAntigo
                };
                // The event goes out before the cache is read. It is therefore sent even when a
                // later cache step fails and the method returns null.
                prodVeiculo.SendMessage(quantidadeAlarmesOperacao.ToJson(), TipoEventoVeiculo.AlarmeCriado);

                FcvOP fcvCache = null;

                try
                {
                    fcvCache = _cacheTR.CarregarFCV(alarmetratado.CodigoLinha.Value);
                }
                catch(Exception ex)
                {
                    Logger.Info($"Não foi possível carregar a FCV código: \"{alarmetratado.CodigoLinha.Value}\" do cache");
                    Logger.Error(ex);
                    // On any cache failure the caller gets null, even though _servico has already
                    // handled the alarm.
                    return null;
                }
                // An empty or null cached list is not updated: the handled alarm is not added to
                // it, and only a log line is written below.
                if (fcvCache != null && fcvCache.VeiculosAlarmes != null && fcvCache.VeiculosAlarmes.Count > 0)
                {
                    try
                    {
                        // Remove and then Add, so the handled alarm takes the place of any cached
                        // entry with the same Codigo rather than sitting beside it. Swapping the
                        // two steps would remove the new entry or leave two entries with that
                        // code.
                        fcvCache.VeiculosAlarmes.Remove(fcvCache.VeiculosAlarmes.FirstOrDefault(va => va.Codigo.Equals(alarmetratado.Codigo)));
                    }
                    catch (Exception ex)
                    {
                        Logger.Info($"Não foi possível remover o alarme código: \"{alarmetratado.Codigo}\", pois ele não existe na lista de veículos alarmes da FCV: \"{alarmetratado.CodigoLinha.Value}\"");
                        Logger.Error(ex);
                        return null;
                    }

                    fcvCache.VeiculosAlarmes.Add(alarmetratado);

                    try
                    {
                        // ToList passes a copy of the list, so later changes to
                        // fcvCache.VeiculosAlarmes do not reach what was stored.
                        _cacheTR.AtualizarListaAlarmes(alarmetratado.CodigoLinha.Value, fcvCache.VeiculosAlarmes.ToList());
                    }
                    catch (Exception ex)
                    {
                        Logger.Info($"Não foi possível atualizar a lista de alarmes da fcv existente no cache com o código: {alarmetratado.CodigoLinha.Value}");
                        Logger.Error(ex);
                        return null;
                    }
                }
                else
                {
                    // These logs only record why the cache was skipped. Execution falls through
                    // and the handled alarm is still returned.
                    if (fcvCache == null)
                        Logger.Info($"A fcv código: \"{alarmetratado.CodigoLinha.Value}\" não existe no cache");
                    if (fcvCache != null && fcvCache.VeiculosAlarmes != null && fcvCache.VeiculosAlarmes.Count.Equals(0))
                        Logger.Info($"A lista de veículos alarmes da fcv, recuperada do cache, código: \"{alarmetratado.CodigoLinha.Value}\" está vazia");
                    else if (fcvCache != null && fcvCache.VeiculosAlarmes == null)
                        Logger.Info($"A lista de veículos alarmes da fcv, recuperada do cache, código: \"{alarmetratado.CodigoLinha.Value}\" está nula");
                }
            }
            else
            {
                if (alarmetratado == null)
                    Logger.Info("O alarme tratado está nulo");
                if (alarmetratado != null && !alarmetratado.CodigoLinha.HasValue)
                    Logger.Info($"O código da FCV, para o alarme tratado, código: \"{alarmetratado.Codigo}\", está nula");
                if (_cacheTR == null)
                    Logger.Info($"O cache das FCV's está nulo");
            }
            return alarmetratado;
        }

        /// <summary>
        /// Altera os horários do próximo terminal para quebra de planejamento
        /// </summary>
        /// <param name="comandos">Comandos com os dados de de alteração</param>
        /// <returns>Retorna se a alteração foi realizada com sucesso</returns>
        public bool AlterarTerminaisQuebraPlanejamento(List<TerminalQuebraPlanejamentoComando> comandos)
        {
            bool atualizado = _servico.AlterarTerminaisQuebraPlanejamento(comandos);
            if (atualizado)
            {
                // Only the first command's line code is used, so all commands are treated as
                // belonging to one FCV. Any command for another FCV is matched against this one's
                // terminals.
                var codigoLinha = comandos.Select(c => c.CodigoLinhasTabelas).FirstOrDefault();
                // Unlike the methods around it, this call is not wrapped in try/catch, so a cache
                // exception reaches the caller after _servico has already saved.
                var fcvOP = _cacheTR.CarregarFCV(codigoLinha);

                if (fcvOP != null && fcvOP.Terminais != null && fcvOP.Terminais.Count > 0)
                {
                    foreach (var comando in comandos)
                    {
                        var terminal = fcvOP.Terminais.FirstOrDefault(t => t.Codigo.Equals(comando.Codigo));
                        if (terminal != null)
                            Mapper.Map(comando, terminal);
                    }
                }
            }
            return atualizado;
        }

        /// <summary>
        /// Alterar os terminais adiantados ou atrasados
        /// </summary>
        /// <param name="comando">Comando com os dados de de alteração</param>
        /// <returns>Retorna se a alteração foi realizada com sucesso</returns>
        public bool AlterarTerminaisAdiantadoAtrasado(TerminalAdiantadoOuAtrasadoComando comando)
        {
            try
            {
                bool realizado = _servico.AlterarTerminaisAdiantadoAtrasado(comando);

                if (realizado)
                {
                    var fcvOP = _cacheTR.CarregarFCV(comando.CodigoLinhaTabela);
                    if (fcvOP != null && fcvOP.Terminais != null && fcvOP.Terminais.Count > 0)
                    {
                        foreach (var terminal in fcvOP.Terminais)
                        {
                            // The lookup does not depend on the loop variable. On a match, the
                            // break ends the loop after the first pass. Without a match, the same
                            // search runs once per terminal and changes nothing.
                            var terminalComando = fcvOP.Terminais.FirstOrDefault(ter => ter.Codigo.Equals(comando.CodigoTerminal));
                            if (terminalComando != null)
                            {
                                // Only the first non-blank field in this order is copied. For
                                // example, if both ChegadaAdiantada and SaidaAtrasada are filled,
                                // only ChegadaAdiantada reaches the cached terminal.
                                if (!string.IsNullOrWhiteSpace(comando.ChegadaAdiantada))
                                    terminalComando.ChegadaAdiantada = comando.ChegadaAdiantada;
                                else if (!string.IsNullOrWhiteSpace(comando.ChegadaAtrasada))
                                    terminalComando.ChegadaAtrasada = comando.ChegadaAtrasada;
                                else if (!string.IsNullOrWhiteSpace(comando.SaidaAdiantada))
                                    terminalComando.SaidaAdiantada = comando.SaidaAdiantada;
                                else if (!string.IsNullOrWhiteSpace(comando.SaidaAtrasada))
                                    terminalComando.SaidaAtrasada = comando.SaidaAtrasada;
                                break;
                            }
                        }
                    }
                }

                return realizado;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The exception is logged here and rethrown with its original stack trace.
                throw;
            }
        }


        /// <summary>
        /// Inclui uma BI na FCV selecionada.        
        /// </summary>
        /// <param name="incluir">Comando com as informações da BI para incluir</param>
        /// <returns>Retorna se a inclusão da BI foi realizada com sucesso</returns>
        public bool IncluirBI(IncluirBIComando incluir)
        {
            bool atualizado = _servico.IncluirBI(incluir);
            return atualizado;
        }

        /// <summary>
        /// Trata o alarme de comboio do UBQ associado.
        /// </summary>
        /// <param name="comando">comando com as informações para tratar o alarme</param>
        /// <returns>Retorna o objeto VeiculoAlarme</returns>
        public VeiculoAlarme TratarAlarmeComboio(TratarAlarmesComboioComando comando)
        {
            var alarmetratado = _servico.TratarAlarmeComboio(comando);
            if (alarmetratado != null && alarmetratado.CodigoLinha.HasValue && _cacheTR != null)
            {
                var quantidadeAlarmesOperacao = new QuantidadeAlarmesOperacao()
                {
                    CodigoVeiculo = alarmetratado.CodigoVeiculo,
                    StatusNovo = alarmetratado.Status,
                    StatusAntigo = alarmetratado.StatusAntigo
                };
                prodVeiculo.SendMessage(quantidadeAlarmesOperacao.ToJson(), TipoEventoVeiculo.AlarmeCriado);
                // This method has no try/catch, unlike TratarAlarme. A cache exception propagates
                // after the event is already published. VeiculosAlarmes is dereferenced without a
                // null check.
                var fcvCache = _cacheTR.CarregarFCV(alarmetratado.CodigoLinha.Value);
                if (fcvCache != null)
                {
                    fcvCache.VeiculosAlarmes.Remove(fcvCache.VeiculosAlarmes.FirstOrDefault(va => va.Codigo.Equals(alarmetratado.Codigo)));
                    fcvCache.VeiculosAlarmes.Add(alarmetratado);
                    _cacheTR.AtualizarListaAlarmes(alarmetratado.CodigoLinha.Value, fcvCache.VeiculosAlarmes.ToList());
                }
            }
            return alarmetratado;
        }

        /// <summary>
        /// Edição do alarme do trem.
        /// </summary>
        /// <param name="comando">comando com as informações para ativar alarme</param>
        public VeiculosAlarmesEditadosDE EditarAlarme(EditarAlarmeComando comando)
        {
            var alarmeEditado = _servico.EditarAlarme(comando);

            if (alarmeEditado != null && _cacheTR != null)
            {
                var quantidadeAlarmesOperacao = new QuantidadeAlarmesOperacao()
                {
                    CodigoVeiculo = alarmeEditado.AlarmeEditado.CodigoVeiculo,
                    StatusNovo = alarmeEditado.AlarmeEditado.Status,
                    StatusAntigo = alarmeEditado.AlarmeEditado.StatusAntigo
                };
                prodVeiculo.SendMessage(quantidadeAlarmesOperacao.ToJson(), TipoEventoVeiculo.AlarmeCriado);
                // The line code is taken from the command, not from the edited alarm.
                var fcvCache = _cacheTR.CarregarFCV(comando.CodigoLinha);
                if (fcvCache != null)
                {
                    // The order is: add the edited alarm, remove the first entry with the reversed
                    // alarm's code, then add the reversed alarm. For example, with a cached list
                    // of [A(5)], edited E(6) and reversed R(5), the result is [E(6), R(5)].
                    fcvCache.VeiculosAlarmes.Add(alarmeEditado.AlarmeEditado);
                    fcvCache.VeiculosAlarmes.Remove(fcvCache.VeiculosAlarmes.FirstOrDefault(v => v.Codigo == alarmeEditado.AlarmeEstornado.Codigo));
                    fcvCache.VeiculosAlarmes.Add(alarmeEditado.AlarmeEstornado);
                    _cacheTR.AtualizarListaAlarmes(comando.CodigoLinha, fcvCache.VeiculosAlarmes.ToList());
                }
            }
            return alarmeEditado;
        }

        /// <summary>
        /// Salva uma correção da estrutura original dos terminais
        /// </summary>
        /// <param name="comandos">Comando com informações de correção</param>
        /// <returns>Retorna se a estrutura original foi salva com sucesso</returns>
        public bool SalvarEstruturaOriginalTerminais(List<CorrecaoTerminalComando> comandos)
        {
            bool salvo = _servico.SalvarEstruturaOriginalTerminais(comandos);

            return salvo;
        }

        /// <summary>
        /// Reverte as alterações de um terminal para a estrutura original
        /// </summary>
        /// <param name="reversao">Informações da reversão</param>
        /// <returns>Retorna se a estrutura original foi revertida com sucesso</returns>
        public bool ReverterEstruturaOriginalTerminais(List<ReverterCorrecaoTerminalComando> reversao)
        {
            bool revertido = _servico.ReverterEstruturaOriginalTerminais(reversao);

            return revertido;
        }

        /// <summary>
        /// Commando de editar alarme de comboio
        /// </summary>
        /// <param name="comandoEditarComboio">comando de editar alarme de comboio</param>
        /// <returns>Retorna o registro do alarme editado</returns>
        public VeiculoAlarme EditarAlarmeComboio(EditarAlarmeComboioComando comandoEditarComboio)
        {
            var alarmeEditado = _servico.EditarAlarmeComboio(comandoEditarComboio);

            if (alarmeEditado != null && alarmeEditado.CodigoLinha.HasValue && _cacheTR != null)
            {
                var quantidadeAlarmesOperacao = new QuantidadeAlarmesOperacao()
                {
                    CodigoVeiculo = alarmeEditado.CodigoVeiculo,
                    StatusNovo = alarmeEditado.Status,
                    StatusAntigo = alarmeEditado.StatusAntigo
                };
                prodVeiculo.SendMessage(quantidadeAlarmesOperacao.ToJson(), TipoEventoVeiculo.AlarmeCriado);
                var fcvCache = _cacheTR.CarregarFCV(alarmeEditado.CodigoLinha.Value);
                if (fcvCache != null)
                {
                    // The entry to replace is found by the command's Codigo, not by the Codigo of
                    // the returned alarm.
                    fcvCache.VeiculosAlarmes.Remove(fcvCache.VeiculosAlarmes.FirstOrDefault(va => va.Codigo.Equals(comandoEditarComboio.Codigo)));
                    fcvCache.VeiculosAlarmes.Add(alarmeEditado);
                    _cacheTR.AtualizarListaAlarmes(alarmeEditado.CodigoLinha.Value, fcvCache.VeiculosAlarmes.ToList());
                }
            }

            return alarmeEditado;
        }

        /// <summary>
        /// Método para tratar vários alarmes de uma só vez
        /// </summary>
        /// <param name="comandos">Comandos com os alarmes para tratar</param>
        /// <returns>Retorna a lista com os alarmes tratados</returns>
        public List<VeiculoAlarme> TratarGrupoAlarmes(List<TratarAlarmeComando> comandos)
        {
            List<VeiculoAlarme> alarmestratados = _servico.TratarGrupoAlarmes(comandos);

            // An empty result skips all cache work and returns the empty list itself. The else
            // branch logs only the null cases.
            if (alarmestratados != null && alarmestratados.Count > 0 && _cacheTR != null)
            {
                foreach(var alarmeTratado in alarmestratados)
                {
                    var quantidadeAlarmesOperacao = new QuantidadeAlarmesOperacao()
                    {
                        CodigoVeiculo = alarmeTratado.CodigoVeiculo,
                        StatusNovo = alarmeTratado.Status,
                        StatusAntigo = alarmeTratado.StatusAntigo,
                    };
                    // One event is sent per alarm, all before the cache is loaded, so every event
                    // is sent even if the cache update below fails.
                    prodVeiculo.SendMessage(quantidadeAlarmesOperacao.ToJson(), TipoEventoVeiculo.AlarmeCriado);
                }
                
                int codigoLinha = 0;
                try
                {
                    // The line code comes from the first alarm only, and every alarm in the group
                    // is synced into that FCV. A null first element or an empty CodigoLinha throws
                    // here, and the catch turns that into an empty list.
                    codigoLinha = alarmestratados.FirstOrDefault().CodigoLinha.Value;
                }
                catch(Exception ex)
                {
                    Logger.Info("A FCV código: \"{0}\" está nula para a lista de alarmes tratados");
                    Logger.Error(ex);
                    // Failures in this method return an empty list rather than null, unlike
                    // TratarAlarme.
                    return new List<VeiculoAlarme>();
                }
                FcvOP fcvCache = null;
                try
                {
                    fcvCache = _cacheTR.CarregarFCV(codigoLinha);
                }
                catch (Exception ex)
                {
                    Logger.Info($"Não foi possível carregar a FCV código: \"{codigoLinha}\" do cache");
                    Logger.Error(ex);
                    return new List<VeiculoAlarme>();
                }
                
                if (fcvCache != null && fcvCache.VeiculosAlarmes != null && fcvCache.VeiculosAlarmes.Count > 0)
                {
                    foreach (var alarmeTratado in alarmestratados)
                    {
                        try
                        {
                            fcvCache.VeiculosAlarmes.Remove(fcvCache.VeiculosAlarmes.FirstOrDefault(va => va.Codigo.Equals(alarmeTratado.Codigo)));
                        }
                        catch(Exception ex)
                        {
                            Logger.Info($"Não foi possível remover o alarme código: \"{alarmeTratado.Codigo}\", pois ele não existe na lista de veículos alarmes da FCV");
                            Logger.Error(ex);
                            // Returning partway through the loop leaves the entries already
                            // swapped in the loaded fcvCache object, and AtualizarListaAlarmes is
                            // not called.
                            return new List<VeiculoAlarme>();
                        }
                        
                        fcvCache.VeiculosAlarmes.Add(alarmeTratado);                        
                    }

                    try
                    {
                        _cacheTR.AtualizarListaAlarmes(codigoLinha, fcvCache.VeiculosAlarmes.ToList());
                    }
                    catch(Exception ex)
                    {
                        Logger.Info($"Não foi possível atualizar a lista de alarmes da fcv existente no cache com o código: {codigoLinha}");
                        Logger.Error(ex);
                        return new List<VeiculoAlarme>();
                    }
                }
            }
            else
            {
                if (alarmestratados == null)
                    Logger.Info("A lista de alarmes tratados está nulo");
                if (_cacheTR == null)
                    Logger.Info("O cache das FCV's está nulo");
            }

            return alarmestratados;
        }

        /// <summary>
        /// Método para editar vários alarmes de uma só vez
        /// </summary>
        /// <param name="comandos">Comandos com as informações dos alarmes para editar</param>
        /// <returns>Retorna a lista com os alarmes editados com seus respectivos estornos</returns>
        public List<VeiculosAlarmesEditadosDE> EditarGrupoAlarmes(List<EditarAlarmeComando> comandos)
        {
            List<VeiculosAlarmesEditadosDE> alarmesEditados = _servico.EditarGrupoAlarmes(comandos);

            if (alarmesEditados != null && alarmesEditados.Count > 0 && _cacheTR != null)
            {
                // Events are published for the edited alarms only, never for the reversed ones.
                foreach(var alarme in alarmesEditados.Select(x => x.AlarmeEditado))
                {
                    var quantidadeAlarmesOperacao = new QuantidadeAlarmesOperacao()
                    {
                        CodigoVeiculo = alarme.CodigoVeiculo,
                        StatusNovo = alarme.Status,
                        StatusAntigo = alarme.StatusAntigo
                    };
                    prodVeiculo.SendMessage(quantidadeAlarmesOperacao.ToJson(), TipoEventoVeiculo.AlarmeCriado);
                }
                
                // The FCV is taken from the first command, and all edited alarms are written into
                // it.
                var codigoLinha = comandos.FirstOrDefault().CodigoLinha;
                var fcvCache = _cacheTR.CarregarFCV(codigoLinha);
                if (fcvCache != null)
                {
                    foreach (var alarme in alarmesEditados)
                    {
                        // This follows the same add, remove, add order as EditarAlarme, applied
                        // once per pair inside the loop, with a single AtualizarListaAlarmes call
                        // after the loop.
                        fcvCache.VeiculosAlarmes.Add(alarme.AlarmeEditado);
                        fcvCache.VeiculosAlarmes.Remove(fcvCache.VeiculosAlarmes.FirstOrDefault(va => va.Codigo.Equals(alarme.AlarmeEstornado.Codigo)));
                        fcvCache.VeiculosAlarmes.Add(alarme.AlarmeEstornado);
                    }                    
                    _cacheTR.AtualizarListaAlarmes(codigoLinha, fcvCache.VeiculosAlarmes.ToList());
                }
            }
            
            return alarmesEditados;
        }

        /// <summary>
        /// Método para alterar os terminais adiantados ou atrasados de vários alarmes
        /// </summary>
        /// <param name="comandos">Comandos com os dados de de alteração</param>
        /// <returns>Retorna se a alteração foi realizada com sucesso</returns>
        public bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<TerminalAdiantadoOuAtrasadoComando> comandos)
        {
            try
            {
                bool realizado = _servico.AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(comandos);

                if (realizado)
                {
                    foreach(var comando in comandos)
                    {
                        // The FCV is loaded per command, so commands in the group may refer to
                        // different FCVs. The same single-field rule and lookup behaviour as in
                        // AlterarTerminaisAdiantadoAtrasado apply.
                        var fcvOP = _cacheTR.CarregarFCV(comando.CodigoLinhaTabela);
                        if (fcvOP != null && fcvOP.Terminais != null && fcvOP.Terminais.Count > 0)
                        {
                            foreach (var terminal in fcvOP.Terminais)
                            {
                                var terminalComando = fcvOP.Terminais.FirstOrDefault(ter => ter.Codigo.Equals(comando.CodigoTerminal));
                                if (terminalComando != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(comando.ChegadaAdiantada))
                                        terminalComando.ChegadaAdiantada = comando.ChegadaAdiantada;
                                    else if (!string.IsNullOrWhiteSpace(comando.ChegadaAtrasada))
                                        terminalComando.ChegadaAtrasada = comando.ChegadaAtrasada;
                                    else if (!string.IsNullOrWhiteSpace(comando.SaidaAdiantada))
                                        terminalComando.SaidaAdiantada = comando.SaidaAdiantada;
                                    else if (!string.IsNullOrWhiteSpace(comando.SaidaAtrasada))
                                        terminalComando.SaidaAtrasada = comando.SaidaAtrasada;
                                    break;
                                }
                            }
                        }
                    }                    
                }

                return realizado;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Finaliza a fcv informada, mudando o status da mesma para "PreEncerramento"
        /// </summary>
        /// <param name="comando">Comando com os dados de de alteração</param>
        /// <returns>Retorna a FCV modificada</returns>
        public LinhaTabela FinalizarFCV(FinalizarFCVComando comando)
        {
            try
            {
                LinhaTabela fcvModificada = _servico.FinalizarFCV(comando);
                if (fcvModificada != null)
                {
                    var fcvOP = _cacheTR.CarregarFCV(comando.CodigoFCV);
                    // Only DataHoraFimRealizado is written to the cached FCV. It is keyed by
                    // comando.CodigoFCV, and nothing else from fcvModificada is copied into the
                    // cache.
                    if (fcvOP != null)
                        fcvOP.DataHoraFimRealizado = comando.DataFimRealizado;
                }
                return fcvModificada;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Salva os filtros de usuario antigo, para poder recuperar quando o navegador for aberto novamente.
        /// </summary>
        /// <param name="filtroComando">Comando com os filtros que foram salvos pelo usuario</param>
        /// <returns>True quando salvo com sucesso, ou False quando por algum erro não foi possível salvar</returns>
        public bool ManterFiltroUsuario(FiltroUsuarioComando filtroComando)
        {
            bool atualizado = _servico.ManterFiltroUsuario(filtroComando);
            return atualizado;
        }

        /// <summary>
        /// Salva as alterações na forma de referência.       
        /// </summary>
        /// <param name="comando">Comando com as informações da forma de referência</param>
        /// <returns>Retorna se a alteração da forma de referência foi realizada com sucesso</returns>
        public RespostaComando SalvarFormaReferencia(SalvarFormaReferenciaComando comando) => _servico.SalvarFormaReferencia(comando);

        /// <summary>
        /// Aprova a FCV em planejamento referente aos dados do comando.       
        /// </summary>
        /// <param name="comando">Comando com as informações da aprovação da FCV</param>
        /// <returns>Retorna se a aprovação da FCV foi realizada com sucesso</returns>
        public bool AprovarFCV(AprovarFCVComando comando) => _servico.AprovarFCV(comando);

        /// <summary>
        /// Salva as alterações da FCV em pre encerramento.      
        /// </summary>
        /// <param name="comando">Comando com as informações da FCV</param>
        /// <returns>Retorna se a alteração da FCV foi realizada com sucesso</returns>
        public RespostaComando SalvarEdicaoFCV(SalvarEdicaoFCVComando comando) => _servico.SalvarEdicaoFCV(comando);
    }
}
