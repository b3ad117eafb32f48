/*
 * Wraps a database-backed command service for demands and tasks, forwarding each command to it
 * and, after a successful save or delete of a demand or task, publishing a JSON event to an
 * ActiveMQ topic. The constructor builds the inner service from the command bus and the database
 * query service, and opens one producer for the demand topic and one for the task topic. All three
 * objects are owned here and released in Dispose. Events are built from the entity returned in the
 * response and carry only its Codigo and CodigoBairro. The other commands are forwarded unchanged
 * and publish nothing.
 */
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using Contexto.DemandaTarefa.DB;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    /// <summary>
    /// Serviço de domínio que executa os comandos de dados de demandas e tarefas e publica os eventos correspondentes.
    /// </summary>
    public class DemandaTarefaComandoServidoDadosEventos : IDemandaTarefaComandoServicoDados, IDisposable
    {
        /// <summary>
        /// Inner service that does the actual persistence; every public method delegates to it
        /// first.
        /// </summary>
        private IDemandaTarefaComandoServicoDados _servicoComandoDados;
        /// <summary>
        /// Demand events go to this producer and task events to the next one, so each topic gets
        /// its own connection.
        /// </summary>
        private InfraEstrutura.ActiveMQ.Produtor _produtorDemandas = null;
        private InfraEstrutura.ActiveMQ.Produtor _produtorTarefas = null;
        /// <summary>
        /// Construtor default que recebe os parâmetros pertinentes para implementação do comando específico.
        /// </summary>
        /// <param name="barramentoComando">Barramento do comando para que possa ser executado.</param>
        /// <param name="servicoBD">Serviço que promove acesso ao banco de dados.</param>
        public DemandaTarefaComandoServidoDadosEventos(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD)
        {
            // The inner service is created here rather than injected, so this class is responsible
            // for disposing it.
            _servicoComandoDados = new DemandaTarefaComandoServicoDadosBD(barramentoComando, servicoBD);
            _produtorDemandas = Produtor.CreateInstance(TipoMQ.TOPICO_DEMANDA);
            _produtorTarefas = Produtor.CreateInstance(TipoMQ.TOPICO_TAREFA);
        }

        public RespostaComando SalvarDemanda(SalvarDemandaComando comando)
        {
            // The create/update decision is taken from the incoming command before the save runs,
            // so it reflects what the caller sent: Codigo 0 or negative gives DEMANDA_CRIADA,
            // while for example 15 gives DEMANDA_ATUALIZADA.
            bool novaDemanda = comando.Demanda.Codigo > 0 ? false : true;
            RespostaComando resposta = _servicoComandoDados.SalvarDemanda(comando);
            // No event is published when the save fails; the failed response is returned as is.
            if (resposta.Sucesso)
            {
                // On success the response object is expected to hold the persisted Demanda, which
                // supplies the code sent in the event.
                Contexto.DemandaTarefa.Entidades.Demanda demanda = (Contexto.DemandaTarefa.Entidades.Demanda)resposta.Objeto;
                DemandaEvento de = new DemandaEvento()
                {
                    CodigoDemanda = demanda.Codigo,
                    CodigoBairro = demanda.CodigoBairro
                };
                
                if(novaDemanda)
                    this._produtorDemandas.SendMessageFuncao(de.ToJson(), TipoEventoDemanda.DEMANDA_CRIADA);
                else
                    this._produtorDemandas.SendMessageFuncao(de.ToJson(), TipoEventoDemanda.DEMANDA_ATUALIZADA);

                demanda = null;
            }

            return resposta;
        }

        public RespostaComando ExcluirDemanda(ExcluirDemandaComando comando)
        {
            RespostaComando resposta = _servicoComandoDados.ExcluirDemanda(comando);
            // The event is built from the entity in the response rather than from the command, so
            // it carries what the inner service reports as removed.
            if (resposta.Sucesso)
            {
                Contexto.DemandaTarefa.Entidades.Demanda demanda = (Contexto.DemandaTarefa.Entidades.Demanda)resposta.Objeto;
                DemandaEvento de = new DemandaEvento()
                {
                    CodigoDemanda = demanda.Codigo,
                    CodigoBairro = demanda.CodigoBairro
                };
                // Deletion always publishes DEMANDA_EXCLUIDA on the demand topic, with the same
                // two fields as a save event.
                this._produtorDemandas.SendMessageFuncao(de.ToJson(), TipoEventoDemanda.DEMANDA_EXCLUIDA);
                demanda = null;
            }
            return resposta;
        }

        public RespostaComando ExcluirTarefa(ExcluirTarefaComando comando)
        {
            RespostaComando resposta = _servicoComandoDados.ExcluirTarefa(comando);
            // Mirrors ExcluirDemanda, but casts the response object to Tarefa and publishes
            // TAREFA_EXCLUIDA on the task topic.
            if (resposta.Sucesso)
            {
                Contexto.DemandaTarefa.Entidades.Tarefa tarefa = (Contexto.DemandaTarefa.Entidades.Tarefa)resposta.Objeto;
                TarefaEvento te = new TarefaEvento()
                {
                    CodigoTarefa = tarefa.Codigo,
                    CodigoBairro = tarefa.CodigoBairro
                };
                this._produtorTarefas.SendMessageFuncao(te.ToJson(), TipoEventoTarefa.TAREFA_EXCLUIDA);
                tarefa = null;
            }
            return resposta;
        }

        public RespostaComando SalvarTarefa(SalvarTarefaComando comando)
        {
            // As in SalvarDemanda, a Codigo that is not positive marks a new task, so 0 leads to
            // TAREFA_CRIADA and 7 leads to TAREFA_ATUALIZADA.
            bool novaTarefa = comando.Tarefa.Codigo > 0 ? false : true;
            RespostaComando resposta = _servicoComandoDados.SalvarTarefa(comando);
            if (resposta.Sucesso)
            {
                Contexto.DemandaTarefa.Entidades.Tarefa tarefa = (Contexto.DemandaTarefa.Entidades.Tarefa)resposta.Objeto;
                TarefaEvento te = new TarefaEvento()
                {
                    CodigoTarefa = tarefa.Codigo,
                    CodigoBairro = tarefa.CodigoBairro
                };
                if (novaTarefa)
                    this._produtorTarefas.SendMessageFuncao(te.ToJson(), TipoEventoTarefa.TAREFA_CRIADA);
                else
                    this._produtorTarefas.SendMessageFuncao(te.ToJson(), TipoEventoTarefa.TAREFA_ATUALIZADA);
            }
            return resposta;
        }

        /// <summary>
        /// Sending tasks is delegated without publishing any event on either topic.
        /// </summary>
        public RespostaComando EnviarTarefas(EnviarTarefasComando comando)
        {
            return _servicoComandoDados.EnviarTarefas(comando);
        }

        /// <summary>
        /// Support data changes pass straight through and return the inner service's response
        /// unchanged.
        /// </summary>
        public IRespostaComando AdicionarAlteracoesDadosDeApoio(AlteracaoDadoApoioFiscalComando comando)
        {
            return _servicoComandoDados.AdicionarAlteracoesDadosDeApoio(comando);
        }

        public void Dispose()
        {
            // Each field is set to null after disposal, so a second Dispose call skips resources
            // that were already released.
            if (_servicoComandoDados != null)
            {
                _servicoComandoDados.Dispose();
                _servicoComandoDados = null;
            }
            if (_produtorDemandas != null)
            {
                _produtorDemandas.Dispose();
                _produtorDemandas = null;
            }
            if (_produtorTarefas != null)
            {
                _produtorTarefas.Dispose();
                _produtorTarefas = null;
            }
        }

        /// <summary>
        /// Atualiza token do plantao por codigo da sessao usada no ava
        /// </summary>
        /// <param name="comando"></param>
        public void AtualizarTokenPorSessao(AtualizarTokenSessaoComando comando)
        {
            // Token updates, photo visibility and collaborator names are only delegated, and none
            // of them publishes an event.
            _servicoComandoDados.AtualizarTokenPorSessao(comando);
        }

        public RespostaComando AlterarVisibilidadeFotoDemanda(AlterarVisibilidadeFotoDemandaComando comando)
        {
            return _servicoComandoDados.AlterarVisibilidadeFotoDemanda(comando);
        }

        /// <summary>
        /// Atualiza Nome da pessoa so cpf dela vinculado a alguma Demanda, fiscal de tarefa ou relator
        /// </summary>
        /// <param name="comando"></param>
        public void SalvarNomeColaborador(SalvarNomeColaboradorComando comando)
        {
            this._servicoComandoDados.SalvarNomeColaborador(comando);
        }
    }
}
