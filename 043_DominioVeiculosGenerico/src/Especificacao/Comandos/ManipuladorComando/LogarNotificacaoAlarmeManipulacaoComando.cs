using Contexto.VeiculosGenerico.DB;
using Contexto.VeiculosGenerico.Entidades;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;
using InfraEstrutura.Geral;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class LogarNotificacaoAlarmeManipulacaoComando : ManipuladorComandoGenerico<LogarNotificacaoAlarmeComando, ContextoVeiculosGenerico>
    {
        /// <summary>
        /// Runs in a Serializable transaction like the other handlers; no ExecutarComando override
        /// is defined here.
        /// </summary>
        public LogarNotificacaoAlarmeManipulacaoComando(IContextoComandoDominio<ContextoVeiculosGenerico> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.RepositorioTransacao, IsolationLevel.Serializable)
        {
        }
    }
}
