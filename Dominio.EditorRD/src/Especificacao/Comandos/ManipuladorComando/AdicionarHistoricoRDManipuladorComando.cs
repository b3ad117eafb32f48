/*
 * Handles the add-history command: it builds a SetorManualHistorico from the command, queues it on
 * the repository and returns a fixed success response. The base class is set up to run the command
 * in a serializable transaction, as the other handlers here are.
 */
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.EditorRD.Especificacao.Comandos.ManipuladorComando
{
    /// <summary>
    /// Records one history entry for a report, copying the command's fields as they are.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AdicionarHistoricoRDManipuladorComando :
        ManipuladorComandoGenerico<AdicionarHistoricoRDComando, ContextoRD>
    {
        /// <summary>
        /// The base gets the context, RepositorioTipoComandoTransacao.Sim and Serializable
        /// isolation, the same settings the other report handlers in this namespace pass.
        /// </summary>
        public AdicionarHistoricoRDManipuladorComando(IContextoComandoDominio<ContextoRD> contexto) : base(contexto,
            RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// No lookup or check is made, so null or inconsistent fields reach the entity unchanged.
        /// Success is returned unless Adicionar throws.
        /// </summary>
        public override IRespostaComando ExecutarComando(AdicionarHistoricoRDComando comando)
        {
            var historico = new SetorManualHistorico
            {
                CodigoSetorManual = comando.CodigoSetorManual,
                CodigoSetorRealizado = comando.CodigoSetorRealizado,
                CodigoUsuario = comando.CodigoUsuario,
                NomeUsuario = comando.NomeUsuario,
                DataHora = comando.DataHora,
                Homologado = comando.Homologado,
                Tipo = comando.Tipo,
                Reprovado = comando.Reprovado
            };

            // SaveChanges is not called here. Persisting depends on the transactional handler
            // base.
            Repositorio.Adicionar(historico);

            // The response is the same whatever was added. It carries fixed text, not the new
            // record's code.
            return new RespostaComandoGenerico<string>
            {
                IsSucesso = true,
                Mensagem = "OK",
                Resposta = "Nenhum procedimento a executar a partir daqui!"
            };
        }
    }
}
