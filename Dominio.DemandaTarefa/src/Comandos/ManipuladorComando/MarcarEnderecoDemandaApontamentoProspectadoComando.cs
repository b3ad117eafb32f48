/*
 * Loads the demand apontamentos whose codes the command lists and recomputes each one's
 * EnderecoProspectado flag from whether its stored Endereco has text. All updates are then written
 * with a single SaveChanges call.
 */
using System;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.MetodosExtencao;
using System.Transactions;
using Dominio.DemandaTarefa.Especificacao;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe responsável para manipular a marcação de endereço prospectado nos apontamentos da demanda
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class MarcarEnderecoDemandaApontamentoProspectadoComando : ManipuladorComandoGenerico<MarcarEnderecoDemandaApontamentoComoProspectado, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor para a manipulação do comando de marcação dos endereços prospectados nos apontamentos da demanda
        /// </summary>
        /// <param name="contexto">Contexto de comando do domínio</param>
        public MarcarEnderecoDemandaApontamentoProspectadoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.PrimeiroComandoManterTransacao, IsolationLevel.Serializable)
        {
        }

        /// <inheritdoc />
        public override IRespostaComando ExecutarComando(MarcarEnderecoDemandaApontamentoComoProspectado comando)
        {
            // The specification filters apontamentos by the whole list of codes carried in the
            // command.
            var especif = DemandaTarefaEspecificacao.CarregarListaApontamentosDemandas(comando.CodigosApontamento);
            var apontamentos = Repositorio.CarregarPorEspecificacoes(especif).ToList();
            // With no matches the loop is skipped, but SaveChanges still runs and a success
            // response is returned.
            if (apontamentos.HasItems())
            {
                apontamentos.ForEach(x =>
                {
                    // Null or empty gives Nao, any other string gives Sim, so an address of only
                    // spaces counts as prospected; the flag follows the stored address, not a
                    // value in the command.
                    x.EnderecoProspectado = string.IsNullOrEmpty(x.Endereco) ? TiposLogicos.Nao : TiposLogicos.Sim;
                    Repositorio.Atualizar(x);
                });
            }
            
            Repositorio.SaveChanges();

            // Resposta is left unset; callers only get the success flag and message.
            return new RespostaComandoGenerico<DemandaApontamento>() { IsSucesso = true, Mensagem = "OK"};
        }
    }
}
