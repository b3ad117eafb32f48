/*
 * Recomputes the prospected flag for plain task entries (TarefaApontamento rows) in a new
 * Serializable transaction. The requested codes select the rows through a specification, and each
 * row's flag is set from whether its stored address is empty. All rows are saved together, and a
 * success response is returned with no entity attached.
 */
using System;
using System.Linq;
using System.Transactions;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.MetodosExtencao;
using Contexto.DemandaTarefa.Tipos;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe de implementação da handler MarcarEnderecoTarefaApontamentoProspectadoComando
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class MarcarEnderecoTarefaApontamentoProspectadoComando : ManipuladorComandoGenerico<MarcarEnderecoTarefaApontamentoComoProspectado, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor que preenche o contexto
        /// </summary>
        /// <param name="contexto">contexto injetado</param>
        public MarcarEnderecoTarefaApontamentoProspectadoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto): base(contexto, RepositorioTipoComandoTransacao.SempreNovaTransacao, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Executar marcação dos endereços prospectados
        /// </summary>
        /// <param name="comando">objeto comando</param>
        /// <returns>retorna resposta do comando</returns>
        public override IRespostaComando ExecutarComando(MarcarEnderecoTarefaApontamentoComoProspectado comando)
        {
            // Only codes that exist produce rows; unknown codes are ignored without any error.
            var espec = DemandaTarefaEspecificacao.CarregarListaApontamentosTarefas(comando.CodigosApontamento);
            var lista = this.Repositorio.CarregarPorEspecificacoes<TarefaApontamento>(espec).ToList();
            // When nothing matches, no row is touched, yet SaveChanges still runs and IsSucesso is
            // still true.
            if (lista.HasItems())
            {
                lista.ForEach(x =>
                {
                    // The command carries no addresses, so the stored value decides. For example,
                    // "" gives Falso and "Av. 1" gives Verdadeiro.
                    x.EnderecoProspectado = string.IsNullOrEmpty(x.Endereco) ? TiposLogicos.Falso : TiposLogicos.Verdadeiro;
                    this.Repositorio.Atualizar(x);
                });
            }
            
            this.Repositorio.SaveChanges();
            return new RespostaComandoGenerico<TarefaApontamento>()
            {
                IsSucesso = true,
                Mensagem = "OK",
            };
        }
    }
}
