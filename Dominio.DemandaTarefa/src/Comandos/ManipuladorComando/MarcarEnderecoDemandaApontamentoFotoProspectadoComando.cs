/*
 * Recomputes the prospected flag for a set of demand photo entries, each time inside the new
 * Serializable transaction the base handler is configured for. ExecutarComando turns the requested
 * codes into a specification, loads the matching DemandaApontamentoFoto rows, and sets each row's
 * flag from its stored address. It then saves once and reports success without returning the
 * entities.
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
    /// Classe de implementação da handler MarcarEnderecoDemandaApontamentoFotoProspectadoComando
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class MarcarEnderecoDemandaApontamentoFotoProspectadoComando : ManipuladorComandoGenerico<MarcarEnderecoDemandaApontamentoFotoComoProspectado, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor que preenche o contexto
        /// </summary>
        /// <param name="contexto">contexto injetado</param>
        public MarcarEnderecoDemandaApontamentoFotoProspectadoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto): base(contexto, RepositorioTipoComandoTransacao.SempreNovaTransacao, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Executar marcação dos endereços prospectados
        /// </summary>
        /// <param name="comando">objeto comando</param>
        /// <returns>retorna resposta do comando</returns>
        public override IRespostaComando ExecutarComando(MarcarEnderecoDemandaApontamentoFotoComoProspectado comando)
        {
            // Codes that match no row simply do not appear in the loaded list, and no error is
            // raised for them.
            var espec = DemandaTarefaEspecificacao.CarregarListaApontamentosDemandasFotos(comando.CodigosApontamento);
            var lista = this.Repositorio.CarregarPorEspecificacoes<DemandaApontamentoFoto>(espec).ToList();
            // With no matches the loop is skipped, but SaveChanges still runs and success is still
            // reported.
            if (lista.HasItems())
            {
                lista.ForEach(x =>
                {
                    // The flag comes from the address already stored, not from the command. A
                    // non-empty address such as "X" gives Verdadeiro; null or "" gives Falso.
                    x.EnderecoProspectado = string.IsNullOrEmpty(x.Endereco) ? TiposLogicos.Falso : TiposLogicos.Verdadeiro;
                    this.Repositorio.Atualizar(x);
                });
            }
            
            this.Repositorio.SaveChanges();
            return new RespostaComandoGenerico<DemandaApontamentoFoto>()
            {
                IsSucesso = true,
                Mensagem = "OK"
            };
        }
    }
}
