using System;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Contexto.DemandaTarefa.Repositorio;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe para manipular o comando para atualizar o token da sessão do usuário
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AtualizarTokenSessaoManipuladorComando : ManipuladorComandoGenerico<AtualizarTokenSessaoComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor da classe padrão tendo em vista o context que utilizará e o tipo de comando de begin transaction que utilizará
        /// </summary>
        /// <param name="contexto">Interface que informa o tipo desse context</param>
        public AtualizarTokenSessaoManipuladorComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.PrimeiroComandoManterTransacao, System.Transactions.IsolationLevel.Serializable)
        {
        }
        /// <summary>
        /// Executa o comando tendo em vista uma classe do tipo. 
        /// </summary>
        public override IRespostaComando ExecutarComando(AtualizarTokenSessaoComando comando)
        {
            
            // A session not found yields a failure response; nothing is written.
            FiscolAppSessao sessao =  Repositorio.CarregarPorEspecificacoes(
                DemandaTarefaEspecificacao.CarregarSessaoPorCodigo(comando.CodigoSessao)).FirstOrDefault();
            if (sessao != null)
            {

                // A zero or negative token code means there is no stored token row, so only the
                // session is updated.
                if (comando.CodigoTokenGoogle > 0)
                {
                    TabelaVerticalRepositorio tb = Repositorio.CarregarPorCodigo<TabelaVerticalRepositorio>(comando.CodigoTokenGoogle);
                    if (tb != null)
                    {
                        // The stored push token and the session's RegistrationId are kept equal,
                        // both set to the new value.
                        tb.ValorString = comando.RegistrationId;
                        Repositorio.Atualizar(tb);
                    }
                }

                sessao.RegistrationId = comando.RegistrationId;

                // No SaveChanges here; the changes are persisted by the base class transaction
                // handling.
                Repositorio.Atualizar(sessao);
                return new RespostaComandoGenerico<FiscolAppSessao>() { Resposta = null, Mensagem = "Sessao atualizada com sucesso", IsSucesso = true };
            } 

            return new RespostaComandoGenerico<FiscolAppSessao>() { Resposta = null, Mensagem = "Não existe sessão aberta para o usuário", IsSucesso = false };

                
        }
    }
}
