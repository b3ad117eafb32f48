/*
 * Records a field entry against a task and updates the task to match. It loads the task and its
 * existing entries, and moves the task's status to the incoming status unless the task is already
 * finished. When the entry finishes the task, it sets the end time. It adds the photo count,
 * builds the new TarefaApontamento with its photos and stages both changes through the base class
 * repository. The constructor asks the base to open a Serializable transaction only when none
 * exists yet. The new entry is returned in a generic success response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarApontamentoTarefaManipulacaoComando : ManipuladorComandoGenerico<SalvarApontamentoTarefaComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Passes QuandoTransacaoNaoExistir so an outer transaction is reused, and Serializable
        /// isolation, to the base class, which runs ExecutarComando.
        /// </summary>
        public SalvarApontamentoTarefaManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.QuandoTransacaoNaoExistir, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarApontamentoTarefaComando comando)
        {
            // IdTarefa is cast to int for the lookup; the same cast is used for CodigoTarefa
            // below.
            Tarefa entidade = Repositorio.CarregarPorCodigo<Tarefa>((int)comando.Apontamento.IdTarefa);
            IQueryable<TarefaApontamento> apontamentosDasTarefas = Repositorio.CarregarTodos<TarefaApontamento>().AsQueryable();
            // Existing entries are loaded before the new one is added; the new entry's Data is
            // added to them when computing the end time below.
            List<TarefaApontamento> apontamentosDaTarefa = apontamentosDasTarefas.Where(ap => ap.CodigoTarefa == comando.Apontamento.IdTarefa).ToList();

            // A finished task keeps its status; otherwise the status string is parsed into
            // StatusTarefa and NomeStatus is rebuilt from it. The end time that follows is the
            // latest Data: entries at 08:00 and 10:30 with an incoming 09:00 give 10:30.
            if (entidade.Status != StatusTarefa.Finalizada)
            {
                entidade.Status = comando.Apontamento.Status.GetEnumFromString<StatusTarefa>();
                entidade.NomeStatus = entidade.Status.Descricao();
            }
            
            // Checks the incoming status, not the task's, so a repeated finishing entry sets the
            // end time again. The end time covers the earlier entries and the incoming one.
            if (comando.Apontamento.Status.GetEnumFromString<StatusTarefa>() == StatusTarefa.Finalizada)
                entidade.DataHoraFim = apontamentosDaTarefa.Select(x => x.Data)
                    .Concat(new[] { (DateTime)comando.Apontamento.DataHora }).Max();

            // The counter grows by the number of photos rather than by one per entry; a null photo
            // list leaves it unchanged.
            if (comando.Apontamento.Fotos != null)
                entidade.QuantidadeApontamentos += comando.Apontamento.Fotos.Count;

            // Status and NomeStatus come from the task after the step above, so on a finished task
            // the entry records Finalizada whatever status was sent. Coordinates are stored as
            // integers times one million: latitude -23.550520 becomes -23550520. Each photo takes
            // the entry's service type and subtype.
            TarefaApontamento apontamento = new TarefaApontamento
            {
                Guid = comando.Apontamento.Key,
                Tarefa = entidade,
                CodigoBairro = (int)comando.Apontamento.IdBairro,
                CodigoMacroSetor = (int)comando.Apontamento.IdMacroSetor,
                CodigoRegiao = (int)comando.Apontamento.IdRegiao,
                CodigoSetor = (int)comando.Apontamento.IdSetor,
                CodigoTarefa = (int)comando.Apontamento.IdTarefa,
                CodigoTipoServico = (int)comando.Apontamento.IdTipoServico,
                CodigoSubTipoServico = (int)comando.Apontamento.IdSubTipoServico,
                CodigoMedida = (int)comando.Apontamento.IdMedida,
                Medida = comando.Apontamento.Medida,
                DescricaoMedida = comando.Apontamento.DescricaoMedida,
                Latitude = Convert.ToInt32((comando.Apontamento.Latitude * 1000000)),
                Longitude = Convert.ToInt32((comando.Apontamento.Longitude * 1000000)),
                Observacao = comando.Apontamento.Observacao,
                Data = (DateTime) comando.Apontamento.DataHora,
                Status = entidade.Status,
                NomeStatus = entidade.NomeStatus,
                FotoTarefas = comando.Apontamento.Fotos == null
                    ? null
                    : comando.Apontamento.Fotos
                        .Select(x => new TarefaApontamentoFoto
                        {
                            CodigoSubTipoServico = (int) comando.Apontamento.IdSubTipoServico,
                            CodigoTipoServico = (int) comando.Apontamento.IdTipoServico,
                            Data = x.DataHora,
                            Latitude = Convert.ToInt32(x.Latitude * 1000000),
                            Longitude = Convert.ToInt32(x.Longitude * 1000000),
                            Url = x.Url
                        }).ToList()
            };

            // Neither call saves here; this method only stages the new entry and the changed task.
            Repositorio.Adicionar(apontamento);
            Repositorio.Atualizar(entidade);

            // The response carries the same entry instance that was staged for insertion.
            return new RespostaComandoGenerico<TarefaApontamento>
            {
                Resposta = apontamento,
                IsSucesso = true
            };
        }
    }
}
