/*
 * Saves a quick-message entity AssistenteOpMensagens taken directly from the command. A positive
 * Codigo updates it; otherwise it is inserted with Apagado set to Nao and DataInsercao set to now.
 * Either way, an AlertaMsgAtualizaOV carrying the message's CodigoEmpresa is published as JSON on
 * the AssistenteOpAlertasMsg queue, and the same entity is returned as Resposta.
 */
using Contexto.Controle.DB;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using Contexto.Controle.Enum;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarMensagemManipulacaoComando : ManipuladorComandoGenerico<SalvarMensagemComando, ContextoControle>
    {
        public SalvarMensagemManipulacaoComando(IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarMensagemComando comando)
        {
            // The producer is not wrapped in a using declaration, so each of the two return paths
            // calls Dispose itself after sending.
            var produtor = Produtor.CreateInstance(TipoMQ.AssistenteOpAlertasMsg);

            // Verifica se é edição
            if (comando.Mensagem.Codigo > 0)
            {
                // The command's entity is handed to Atualizar as is; unlike the insert path,
                // Apagado and DataInsercao are not set here.
                this.Repositorio.Atualizar(comando.Mensagem);
                produtor.SendMessage(new AlertaMsgAtualizaOV { CodigoEmpresa = comando.Mensagem.CodigoEmpresa }.ToJson());
                produtor.Dispose();
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> { IsSucesso = true, Resposta = comando.Mensagem, Mensagem = "A mensagem rápida foi editada com sucesso!" };
            }

            // New messages always start undeleted, with the insertion time taken from the server
            // clock rather than from the caller.
            comando.Mensagem.Apagado = TiposLogicos.Nao;
            comando.Mensagem.DataInsercao = DateTime.Now;
            // Se não for edição, será inserção
            this.Repositorio.Adicionar(comando.Mensagem);
            produtor.SendMessage(new AlertaMsgAtualizaOV { CodigoEmpresa = comando.Mensagem.CodigoEmpresa }.ToJson());
            produtor.Dispose();
            return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> { IsSucesso = true, Resposta = comando.Mensagem, Mensagem = "A mensagem rápida foi adicionada com sucesso!" };
        }
    }
}
