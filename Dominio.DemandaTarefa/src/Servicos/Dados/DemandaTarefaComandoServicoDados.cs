/*
 * Wraps an inner command data service, built in the constructor from the command bus and the
 * domain query service, and passes each command call to it unchanged. Every forwarding method
 * catches any exception, logs it through Logger and returns a failure value instead of rethrowing.
 * The RespostaComando methods return null, the support-data change returns a failed generic
 * response, and the void methods return nothing. Dispose releases the inner service, and any later
 * call fails inside its try block and takes the same logged failure path.
 */
using System;
using Contexto.DemandaTarefa.DB;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando;
using InfraEstrutura.BarramentoComando.Config;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.BarramentoComando.Manipuladores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    [ActiveClassUnityDados]
    public sealed class DemandaTarefaComandoServicoDados : IDemandaTarefaComandoServicoDados
    {
        /// <summary>
        /// Created once per instance and owned here. Dispose disposes it and sets it to null, so a
        /// later call throws NullReferenceException inside the try and returns the logged failure
        /// result.
        /// </summary>
        private IDemandaTarefaComandoServicoDados _servicoComandoDados;
        /// <summary>
        /// Both dependencies go straight to the inner implementation. This class stores neither, so
        /// it reaches them only through the inner service.
        /// </summary>
        public DemandaTarefaComandoServicoDados(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD)
        {
            _servicoComandoDados = new DemandaTarefaComandoServidoDadosEventos(barramentoComando, servicoBD);
        }

        // O importante aqui é manter o assinatura do método da classe  DemandaTarefaComandoServicoDadosBD
        // a implementação vai ser feita em qualquer uma das classes que implementam o contrato IDemandaTarefaComandoServicoDados


        public RespostaComando SalvarDemanda(SalvarDemandaComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarDemanda(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Callers get null rather than an exception, so they must check the result. The
                // cause is recorded only in the log.
                return null;
            }
        }

        public RespostaComando ExcluirDemanda(ExcluirDemandaComando comando)
        {
            try
            {
                return _servicoComandoDados.ExcluirDemanda(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando ExcluirTarefa(ExcluirTarefaComando comando)
        {
            try
            {
                return _servicoComandoDados.ExcluirTarefa(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarTarefa(SalvarTarefaComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarTarefa(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando EnviarTarefas(EnviarTarefasComando comando)
        {
            try
            {
                return _servicoComandoDados.EnviarTarefas(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public void Dispose()
        {
            // The null check makes every Dispose call after the first do nothing.
            if (_servicoComandoDados != null)
            {
                _servicoComandoDados.Dispose();
                _servicoComandoDados = null;
            }
        }

        public IRespostaComando AdicionarAlteracoesDadosDeApoio(AlteracaoDadoApoioFiscalComando comando)
        {
            try
            {
                return _servicoComandoDados.AdicionarAlteracoesDadosDeApoio(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Unlike the other methods, this one returns the failure with IsSucesso false and
                // the caught exception as Resposta, so the caller can see the cause without the
                // log.
                return new RespostaComandoGenerico<Exception> { IsSucesso = false, Resposta = e };
            }
        }

        public void AtualizarTokenPorSessao(AtualizarTokenSessaoComando comando)
        {
            try
            {
                _servicoComandoDados.AtualizarTokenPorSessao(comando);
            }
            catch (Exception e)
            {
                // The exception is swallowed after logging, so the caller cannot tell that the
                // token update failed.
                Logger.Error(e);
            }
        }

        public RespostaComando AlterarVisibilidadeFotoDemanda(AlterarVisibilidadeFotoDemandaComando comando)
        {
            try
            {
                return _servicoComandoDados.AlterarVisibilidadeFotoDemanda(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public void SalvarNomeColaborador(SalvarNomeColaboradorComando comando)
        {
            try
            {
                _servicoComandoDados.SalvarNomeColaborador(comando);
            }
            catch (Exception e)
            {
                // Same as the token update: the failure is only logged, and the void signature
                // gives the caller no result to check.
                Logger.Error(e);
            }
        }
    }
}
