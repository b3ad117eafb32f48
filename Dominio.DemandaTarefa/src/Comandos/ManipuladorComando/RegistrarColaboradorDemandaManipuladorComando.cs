/*
 * Registers a collaborator action on a demand from a REST payload, keyed by the payload's Key: if
 * a DemandaColaborador with that Guid already exists it is returned instead of inserting another.
 * The demand itself must exist, otherwise an unsuccessful response names the missing id. The
 * action arrives as a description string and is mapped to TipoAcoesColadorador before storing.
 * Exceptions are logged and returned as a failed response rather than thrown.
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
    /// Classe que manipula o comando de registrar o colaborador na demanda
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class RegistrarColaboradorDemandaManipuladorComando : ManipuladorComandoGenerico<RegistrarColaboradorDemandaComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Método construtor da classe
        /// </summary>
        public RegistrarColaboradorDemandaManipuladorComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.PrimeiroComandoManterTransacao, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Método responsavel por registrar a demanda do colaborador
        /// </summary>
        public override IRespostaComando ExecutarComando(RegistrarColaboradorDemandaComando comando)
        {
            try
            {
                // IdDemanda is cast to int for the lookup; a null result skips straight to the
                // "Demanda inexistente" response.
                Contexto.DemandaTarefa.Entidades.Demanda demanda = Repositorio.CarregarPorCodigo<Contexto.DemandaTarefa.Entidades.Demanda>((int)comando.ColaboradoresDemanda.IdDemanda);
                if (demanda != null)
                {
                    Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.ColaboradoresDemanda colaboradorDemanda = comando.ColaboradoresDemanda;
                    // Converts the payload's Tipo text to the enum value whose description matches
                    // it; this happens before the duplicate check.
                    TipoAcoesColadorador acaoEnumeradorColaborador = colaboradorDemanda.Tipo.GetValueFromDescriptionEnum<TipoAcoesColadorador>();
                    // This instance is replaced by the one built below before it is used.
                    Contexto.DemandaTarefa.Entidades.DemandaColaborador demandaColaborador = new Contexto.DemandaTarefa.Entidades.DemandaColaborador();

                    // Existing rows with the same Guid mean the payload was already registered,
                    // e.g. a resend of the same Key: the stored row is returned with IsSucesso
                    // true and nothing is added.
                    var demandaColaboradores = Repositorio.CarregarPorEspecificacoes(RestEspeficicacao.CarregarColaboradorDemandaPorGuid(colaboradorDemanda.Key));
                    if (demandaColaboradores.Any()) return new RespostaComandoGenerico<DemandaColaborador> { IsSucesso = true, Mensagem = "OK", Resposta = demandaColaboradores.FirstOrDefault() };

                    // CodigoDemanda converts the same id used for the lookup; TipoAcao stores the
                    // enum's GetHashCode value; NomeColaborador comes from the command, not from
                    // the payload.
                    demandaColaborador = new Contexto.DemandaTarefa.Entidades.DemandaColaborador
                    {
                        CodigoDemanda = Convert.ToInt32(colaboradorDemanda.IdDemanda),
                        DataHora = colaboradorDemanda.DataHora,
                        TipoAcao = acaoEnumeradorColaborador.GetHashCode(),
                        Guid = colaboradorDemanda.Key,
                        MatriculaColaborador = colaboradorDemanda.Matricula,
                        NomeColaborador = comando.NomeColaborador,
                    };

                    Repositorio.Adicionar(demandaColaborador);
                    // Saved immediately, under the Serializable isolation the base class was given
                    // in the constructor.
                    Repositorio.SaveChanges();

                    return new RespostaComandoGenerico<DemandaColaborador> { IsSucesso = true, Mensagem = "OK", Resposta = demandaColaborador };
                }

                return new RespostaComandoGenerico<DemandaColaborador> { IsSucesso = false, Mensagem = "Demanda inexistente: " + comando.ColaboradoresDemanda.IdDemanda };
            }
            catch (Exception ex)
            {
                // The exception is logged, while the response message carries only the demand id,
                // not the exception text.
                Logger.LogError(ex);
                return new RespostaComandoGenerico<DemandaColaborador> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao salvar o colaborador da demanda: " + comando.ColaboradoresDemanda.IdDemanda };
            }
        }
    }
}
