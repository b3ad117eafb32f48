/*
 * Registers a collaborator action on a task from a REST payload, keyed by the payload's Key: an
 * existing TarefaColaborador with that Guid is returned as a success instead of adding a
 * duplicate. The task must exist, otherwise an unsuccessful response names the missing task code.
 * The action description is mapped to TipoAcoesColadorador before the record is stored. Exceptions
 * are not logged here; their message is placed in the failed response instead.
 */
using System;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;
using Dominio.DemandaTarefa.Replicacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Servico.SignalR.Conexoes;
using InfraEstrutura.Geral.Servico.SignalR.Eventos;
using InfraEstrutura.MetodosExtencao;
using InfraEstrutura.Models.Seguranca;
using System.Transactions;
using Dominio.DemandaTarefa.Especificacao;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe que manipula o comando de registrar o colaborador na tarefa
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class RegistrarColaboradorTarefaManipuladorComando : ManipuladorComandoGenerico<RegistrarColaboradorTarefaComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Método construtor da classe
        /// </summary>
        public RegistrarColaboradorTarefaManipuladorComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.PrimeiroComandoManterTransacao, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Método responsavel por registrar a tarefa do colaborador
        /// </summary>
        public override IRespostaComando ExecutarComando(RegistrarColaboradorTarefaComando comando)
        {
            try
            {
                // IdTarefa is cast to int for the lookup; a missing task leads to the "Tarefa
                // inexistente" response below.
                Tarefa tarefa = Repositorio.CarregarPorCodigo<Tarefa>((int)comando.ColaboradoresTarefa.IdTarefa);
                if (tarefa != null)
                {
                    Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.ColaboradoresTarefa colaboradorTarefa = comando.ColaboradoresTarefa;
                    // Maps the textual Tipo to the enum value with the matching description,
                    // before any duplicate check.
                    TipoAcoesColadorador acaoEnumeradorColaborador = colaboradorTarefa.Tipo.GetValueFromDescriptionEnum<TipoAcoesColadorador>();
                    // Placeholder instance that is overwritten by the object initializer below.
                    Contexto.DemandaTarefa.Entidades.TarefaColaborador tarefaColaborador = new Contexto.DemandaTarefa.Entidades.TarefaColaborador();


                    // A match by Guid means the same action was already recorded, so a repeated
                    // payload returns the stored row and inserts nothing.
                    var tarefaColaboradores = Repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarColaboradorTarefaPorGuid(colaboradorTarefa.Key));
                    if (tarefaColaboradores.Any()) return new RespostaComandoGenerico<TarefaColaborador> { IsSucesso = true, Mensagem = "OK", Resposta = tarefaColaboradores.FirstOrDefault() };

                    // TipoAcao keeps the enum's GetHashCode value; the collaborator's name is
                    // taken from the command because the payload only carries the Matricula.
                    tarefaColaborador = new Contexto.DemandaTarefa.Entidades.TarefaColaborador
                    {
                        CodigoTarefa = Convert.ToInt32(colaboradorTarefa.IdTarefa),
                        DataHora = colaboradorTarefa.DataHora,
                        TipoAcao = acaoEnumeradorColaborador.GetHashCode(),
                        Guid = colaboradorTarefa.Key,
                        MatriculaColaborador = colaboradorTarefa.Matricula,
                        NomeColaborador = comando.NomeColaborador,
                    };

                    Repositorio.Adicionar(tarefaColaborador);
                    // Written at once, under the Serializable isolation configured in the
                    // constructor.
                    Repositorio.SaveChanges();

                    return new RespostaComandoGenerico<TarefaColaborador> { IsSucesso = true, Mensagem = "OK", Resposta = tarefaColaborador };
                }

                return new RespostaComandoGenerico<TarefaColaborador> { IsSucesso = false, Mensagem = "Tarefa inexistente. Codigo da tarefa " + comando.ColaboradoresTarefa.IdTarefa.ToString() };
            }
            catch (Exception ex)
            {
                // The response includes the exception message and the task code; nothing is
                // written to the log in this path.
                return new RespostaComandoGenerico<TarefaColaborador> { IsSucesso = false, Mensagem = string.Format("Ocorreu o seguinte erro ao salvar o colaborador {0}. Codigo da tarefa: {1}", ex.Message, comando.ColaboradoresTarefa.IdTarefa) };
            }
        }
    }
}
