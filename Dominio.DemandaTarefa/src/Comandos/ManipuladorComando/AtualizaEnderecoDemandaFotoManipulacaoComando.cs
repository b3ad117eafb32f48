/*
 * Handles the command that sets the address of a demand photo entry. The base handler is set up to
 * always open a new Serializable transaction. ExecutarComando loads the DemandaApontamentoFoto by
 * code, writes the new address, derives the prospected flag from that address, saves, and returns
 * the updated entity in a successful generic response.
 */
using System;
using System.Transactions;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.DemandaTarefa.Tipos;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe de implementação da handler AtualizaEnderecoDemandaFotoManipulacaoComando
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AtualizaEnderecoDemandaFotoManipulacaoComando : ManipuladorComandoGenerico<AtualizaEnderecoDemandaFotoComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor que preenche o contexto
        /// </summary>
        /// <param name="contexto">contexto injetado</param>
        public AtualizaEnderecoDemandaFotoManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto): base(contexto, RepositorioTipoComandoTransacao.SempreNovaTransacao, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Executar atualização do endereço do apontamento
        /// </summary>
        /// <param name="comando">objeto comando</param>
        /// <returns>retorna resposta do comando</returns>
        public override IRespostaComando ExecutarComando(AtualizaEnderecoDemandaFotoComando comando)
        {
            // There is no null check. If no entry matches the code, the assignment below throws
            // and the exception leaves this method.
            var apontamento = this.Repositorio.CarregarPorCodigo<DemandaApontamentoFoto>(comando.CodigoApontamento);
            apontamento.Endereco = comando.Endereco;
            // A null or empty address sets Falso; any other text sets Verdadeiro. For example, ""
            // gives Falso, while a single space gives Verdadeiro because IsNullOrEmpty does not
            // trim.
            apontamento.EnderecoProspectado = string.IsNullOrEmpty(comando.Endereco) ? TiposLogicos.Falso : TiposLogicos.Verdadeiro;
            this.Repositorio.Atualizar(apontamento);
            this.Repositorio.SaveChanges();
            return new RespostaComandoGenerico<DemandaApontamentoFoto>()
            {
                IsSucesso = true,
                Mensagem = "OK",
                Resposta = apontamento
            };
        }
    }
}
