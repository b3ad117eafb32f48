/*
 * Contract for application-level write operations on app configuration, scripts, vertical tables,
 * links, quick messages, alerts and per-user configurations. Every method returns a
 * RespostaComandoGenerico typed to the affected entity. Callers pass plain values or value objects
 * rather than command objects.
 */
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Dominio.Controle.Contratos.Aplicacao
{
    public interface IControleComandoServico : IDisposable
    {
        /// <summary>
        /// Creates an application from its identifier, description and company code.
        /// </summary>
        RespostaComandoGenerico<ConfiguracaoApp> SalvarAplicacao(string Identificador, string Descricao, int CodigoEmpresa);
        /// <summary>
        /// Receives the full script list together with the code of the application it belongs to.
        /// </summary>
        RespostaComandoGenerico<List<ConfiguracaoAppScript>> SalvarScripts(List<ConfiguracaoAppScript> scripts, int codigoApp);
        RespostaComandoGenerico<ConfiguracaoAppTabela> SalvarTabelasVerticais(Dominio.Controle.ObjetoValor.Aplicacao aplicacao);
        RespostaComandoGenerico<ConfiguracaoAppVinculacao> SalvarVinculacoes(Dominio.Controle.ObjetoValor.Aplicacao aplicacao);
        /// <summary>
        /// Deletions are addressed by integer code alone.
        /// </summary>
        RespostaComandoGenerico<ConfiguracaoApp> ExcluirAplicacao(int codigoApp);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> ExcluirMensagem(int codigo);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> SalvarMensagemRapida(Contexto.Controle.Entidades.AssistenteOpMensagens mensagem);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> ExcluirAlerta(int codigo);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> SalvarAlerta(Dominio.Controle.ObjetoValor.Alerta mensagem);
        /// <summary>
        /// Saving and deleting configurations also take the acting user's code, unlike the message
        /// and alert operations.
        /// </summary>
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> SalvarConfiguracao(Dominio.Controle.ObjetoValor.AplicacaoConfig configuracao, int codigoUsuario);
        RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> ExcluirConfiguracao(int codigo, int codigoUsuario);
    }
}
