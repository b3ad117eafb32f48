/*
 * Contract for the data-level write operations, taking one command object per method instead of
 * loose values. Its methods pair one-to-one with those of IControleComandoServico and return the
 * same RespostaComandoGenerico types. The SalvarTabelasVerticaisComando and
 * SalvarVinculacoesComando types here are the ones executed by the two handlers above.
 */
using Contexto.Controle.DB;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Comandos;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;

namespace Dominio.Controle.Contratos.Dados
{
    public interface IControleComandoServicoDados : IDisposable
    {
        RespostaComandoGenerico<ConfiguracaoApp> SalvarAplicacao(SalvarAplicacaoComando comando);
        RespostaComandoGenerico<List<ConfiguracaoAppScript>> SalvarScripts(SalvarScriptsComando comando);
        /// <summary>
        /// The handler for this command type returns IsSucesso true with Resposta null, so no
        /// ConfiguracaoAppTabela is carried back.
        /// </summary>
        RespostaComandoGenerico<ConfiguracaoAppTabela> SalvarTabelasVerticais(SalvarTabelasVerticaisComando comando);
        /// <summary>
        /// Likewise, its handler reports success with a null Resposta rather than the saved
        /// ConfiguracaoAppVinculacao.
        /// </summary>
        RespostaComandoGenerico<ConfiguracaoAppVinculacao> SalvarVinculacoes(SalvarVinculacoesComando comando);
        RespostaComandoGenerico<ConfiguracaoApp> ExcluirAplicacao(ExcluirAplicacaoComando comando);
        /// <summary>
        /// Deletions receive dedicated Excluir command types rather than a bare code.
        /// </summary>
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> ExcluirMensagem(ExcluirMensagensComando comando);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> SalvarMensagemRapida(SalvarMensagemComando comando);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> ExcluirAlerta(ExcluirAlertaComando comando);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> SalvarAlerta(SalvarAlertaComando comando);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> SalvarConfiguracao(SalvarConfiguracaoComando comando);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> ExcluirConfiguracao(ExcluirConfiguracaoComando comando);
    }
}
