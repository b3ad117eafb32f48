/*
 * Fills in NomeColaborador on the task collaborator records returned by the
 * CarregarTarefasSemColaboradores specification, using the name and matricula pairs supplied in
 * the command. Records are grouped by MatriculaColaborador and each group is matched to the
 * command entry whose Matricula, as text, equals the group key. The class implements
 * IManipuladorComando directly, builds its own repository over the injected context, disposes that
 * context, and Executar returns null whether or not anything changed.
 */
using System;
using System.Linq;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.MetodosExtencao;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;

using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe que implementa o manipulador do comando para salvar o nome do colaborador em alguns operações onde não se possui essa informação no dispositivo que executou a ação
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarNomeColaboradorManipulacaoComando : IManipuladorComando<SalvarNomeColaboradorComando>, IDisposable
    {
        /// <summary>
        /// Context shared with the repository created in Executar and released in Dispose.
        /// </summary>
        private readonly IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public SalvarNomeColaboradorManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Realiza a execução
        /// </summary>
        public object Executar(SalvarNomeColaboradorComando comando)
        {
            // A null or empty collaborator list means nothing is loaded or updated.
            if (comando.Colaboradores != null && comando.Colaboradores.Any())
            {
                var repositorioTarefaColaborador = new RepositorioComandoDominio<TarefaColaborador, ContextoDemandaTarefa>(_contexto);
                var tarefaColaboradores = repositorioTarefaColaborador.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarTarefasSemColaboradores()).ToList();

                // Grouping lets each matricula be looked up in the command once, rather than once
                // per record.
                var tarefaColaboradoresAgrupados = tarefaColaboradores.GroupBy(x => x.MatriculaColaborador);

                foreach (var colaborador in tarefaColaboradoresAgrupados)
                {
                    // The command's Matricula is converted with ToString before comparing, so 123
                    // matches the key "123" but not "0123"; if several entries share a matricula,
                    // the first one wins.
                    var col = comando.Colaboradores.FirstOrDefault(x => x.Matricula.ToString().Equals(colaborador.Key));

                    // Groups whose matricula is not in the command are left unchanged.
                    if (col != null)
                    {
                        // Every record in the group gets the same name and is updated and saved
                        // one at a time.
                        colaborador.ToList().ForEach(x =>
                                                         {
                                                             x.NomeColaborador = col.Nome;
                                                             repositorioTarefaColaborador.Atualizar(x);
                                                             repositorioTarefaColaborador.SaveChanges();
                                                         });
                    }
                }
            }

            return null;
        }

        /// <inheritdoc />
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
 
        /// <summary>
        /// Executa algo ao liberar a classe
        /// </summary>
        public void Dispose()
        {
            // Disposes the injected context, so the handler cannot run again afterwards.
            if (_contexto != null) _contexto.Dispose();
        }
    }
}
