/*
 * Recomputes the prospected flag for task photo entries, using the same steps as the demand photo
 * handler but on TarefaApontamentoFoto rows. The requested codes become a specification, and the
 * matching rows are loaded and updated from their own stored addresses. Everything is saved in one
 * call, inside the new Serializable transaction the base handler is configured for.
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
    /// Classe de implementação da handler MarcarEnderecoTarefaApontamentoFotoProspectadoComando
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class MarcarEnderecoTarefaApontamentoFotoProspectadoComando : ManipuladorComandoGenerico<MarcarEnderecoTarefaApontamentoFotoComoProspectado, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor que preenche o contexto
        /// </summary>
        /// <param name="contexto">contexto injetado</param>
        public MarcarEnderecoTarefaApontamentoFotoProspectadoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto): base(contexto, RepositorioTipoComandoTransacao.SempreNovaTransacao, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Executar marcação dos endereços prospectados
        /// </summary>
        /// <param name="comando">objeto comando</param>
        /// <returns>retorna resposta do comando</returns>
        public override IRespostaComando ExecutarComando(MarcarEnderecoTarefaApontamentoFotoComoProspectado comando)
        {
            // Codes with no matching row are dropped silently because they never reach the list.
            var espec = DemandaTarefaEspecificacao.CarregarListaApontamentosTarefasFotos(comando.CodigosApontamento);
            var lista = this.Repositorio.CarregarPorEspecificacoes<TarefaApontamentoFoto>(espec).ToList();
            // An empty result skips the loop. SaveChanges and the success response still follow,
            // so callers cannot tell that nothing matched.
            if (lista.HasItems())
            {
                lista.ForEach(x =>
                {
                    // Each row is judged on its own Endereco. An empty or null address gives
                    // Falso, and any text at all, even whitespace, gives Verdadeiro.
                    x.EnderecoProspectado = string.IsNullOrEmpty(x.Endereco) ? TiposLogicos.Falso : TiposLogicos.Verdadeiro;
                    this.Repositorio.Atualizar(x);
                });
            }
            
            this.Repositorio.SaveChanges();
            return new RespostaComandoGenerico<TarefaApontamentoFoto>()
            {
                IsSucesso = true,
                Mensagem = "OK",
            };
        }
    }
}
