using System.Collections.Generic;
using Aplicacao.Geral.Servicos.Mapeadores;
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Contexto.Controle.Entidades.TabelasVerticais;
using Dominio.Controle.Comandos;
using Dominio.Controle.Contratos.Dados;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.Controle.Servicos.Dados
{
    /// <summary>
    /// Classe de serviço que persiste dados no banco de dados
    /// Pode conter qualquer comando Gravar, Atualizar para apagar e salvar entidades no banco de dados
    /// </summary>
    public class ControleComandoServicoDadosBD : IControleComandoServicoDados
    {
        /// <summary>
        /// Repositório de barramento.
        /// </summary>
        private readonly IBarramentoComando _barramentoComando;

        /// <summary>
        /// Serviço de Contexto do ORM.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<Contexto.Controle.DB.ContextoControle> _servicoBD;

        /// <summary>
        /// Construtor de injeção do repositório.
        /// </summary>
        /// <param name="servicoBD">Repositório de dados do usuário.</param>
        /// <param name="barramento">Repositório de barramento do usuário.</param>
        public ControleComandoServicoDadosBD(IConsultaEntidadesDominioServico<Contexto.Controle.DB.ContextoControle> servicoBD, IBarramentoComando barramento)
        {
            // Both dependencies are stored as given, with no null check. A null bus only fails
            // when a command is sent.
            _barramentoComando = barramento;
            _servicoBD = servicoBD;
        }

        /// <summary>
        /// Destrói a injeção de dependencia.
        /// </summary>
        public void Dispose()
        {
            // The context service is disposed here even though no method in this class reads it.
            // The object that created this instance owns nothing further once Dispose runs.
            if (_servicoBD != null)
            {
                _servicoBD.Dispose();
            }
            // The bus is disposed together with the context, so one instance of this class must
            // not share its bus with a longer-lived consumer.
            if (_barramentoComando != null)
            {
                _barramentoComando.Dispose();
            }
        }

        /// <summary>
        /// Retorna o evento de salvar aplicação
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoApp> SalvarAplicacao(SalvarAplicacaoComando comando)
        {
            // Every method sends the command through the same generic bus call and narrows the
            // result with "as". A response of any other type becomes null, not an
            // InvalidCastException.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<ConfiguracaoApp>;
        }

        /// <summary>
        /// Retorna o evento de salvar script
        /// </summary>
        public RespostaComandoGenerico<List<ConfiguracaoAppScript>> SalvarScripts(SalvarScriptsComando comando)
        {
            // The cast target is a response over a list. A handler returning a single
            // ConfiguracaoAppScript response makes this return null.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<List<ConfiguracaoAppScript>>;
        }

        /// <summary>
        /// Retorna o evento de salvar tabelas verticais
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoAppTabela> SalvarTabelasVerticais(SalvarTabelasVerticaisComando comando)
        {
            // The result is null when the bus response is not a RespostaComandoGenerico of
            // ConfiguracaoAppTabela.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<ConfiguracaoAppTabela>;
        }

        /// <summary>
        /// Retorna o evento de salvar vinculações
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoAppVinculacao> SalvarVinculacoes(SalvarVinculacoesComando comando)
        {
            // The result is null when the bus response is not a RespostaComandoGenerico of
            // ConfiguracaoAppVinculacao.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<ConfiguracaoAppVinculacao>;
        }

        /// <summary>
        /// Retorna o evento de excluir aplicação
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoApp> ExcluirAplicacao(ExcluirAplicacaoComando comando)
        {
            // Delete uses the same response type as SalvarAplicacao. The command type alone
            // selects the handler on the bus.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<ConfiguracaoApp>;
        }

        /// <summary>
        /// Excluir a mensagem.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpMensagens> ExcluirMensagem(ExcluirMensagensComando comando)
        {
            // The result is null when the bus response type does not match AssistenteOpMensagens.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<AssistenteOpMensagens>;
        }

        /// <summary>
        /// Salvar mensagem rápida.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpMensagens> SalvarMensagemRapida(SalvarMensagemComando comando)
        {
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<AssistenteOpMensagens>;
        }

        /// <summary>
        /// Excluir o alerta.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpAlertas> ExcluirAlerta(ExcluirAlertaComando comando)
        {
            // The result is null when the bus response type does not match AssistenteOpAlertas.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<AssistenteOpAlertas>;
        }

        /// <summary>
        /// Salvar alerta.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpAlertas> SalvarAlerta(SalvarAlertaComando comando)
        {
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<AssistenteOpAlertas>;
        }

        /// <summary>
        /// Salvar a configuração.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpConfig> SalvarConfiguracao(SalvarConfiguracaoComando comando)
        {
            // The result is null when the bus response type does not match AssistenteOpConfig.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<AssistenteOpConfig>;
        }

        /// <summary>
        /// Excluir a configuração.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpConfig> ExcluirConfiguracao(ExcluirConfiguracaoComando comando)
        {
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<AssistenteOpConfig>;
        }
    }
}
