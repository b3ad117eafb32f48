/*
 * Handles a configuration deletion command. It marks the AssistenteOpConfig row as deleted and
 * saves it. It then adds an AssistenteOpConfigHistorico entry that records which user deleted it
 * and when. Unlike the alert and message handlers, it publishes no queue message.
 */
using System;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral;
using Contexto.Controle.Entidades;
using Dominio.Controle.Enumeradores;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirConfiguracaoManipulacaoComando : ManipuladorComandoGenerico<ExcluirConfiguracaoComando, Contexto.Controle.DB.ContextoControle>
    {
        public ExcluirConfiguracaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {   }

        public override IRespostaComando ExecutarComando(ExcluirConfiguracaoComando comando)
        {
            var configuracao = this.Repositorio.CarregarPorCodigo<AssistenteOpConfig>(comando.Codigo);

            if (configuracao != null)
            {
                // Apagado is set here to the string literal "T", not to the TiposLogicos value the
                // other handlers use; the row is kept and only flagged.
                configuracao.Apagado = "T";

                this.Repositorio.Atualizar(configuracao);

                // The history row ties the change to the configuration's code and to
                // comando.CodigoUsuario. It records the local time from DateTime.Now and the
                // description text of TipoAlteracao.Exluir.
                var historico = new AssistenteOpConfigHistorico()
                {
                    CodigoOpAssistConfig = configuracao.Codigo,
                    CodigoUsuario = comando.CodigoUsuario,
                    Data = DateTime.Now,
                    Alteracao = TipoAlteracao.Exluir.GetEnumDescription()
                };

                this.Repositorio.Adicionar(historico);

                return new RespostaComandoGenerico<AssistenteOpConfig>() { IsSucesso = true, Resposta = configuracao, Mensagem = "Configuração excluída com sucesso" };
            }

            // Reached only when no configuration has the given code, so Resposta is null here.
            return new RespostaComandoGenerico<AssistenteOpConfig>() { IsSucesso = false, Resposta = configuracao, Mensagem = "Configuração não encontrada!" };
        }
    }
}
