/*
 * Turns each save or delete request for applications, scripts, vertical tables, links, quick
 * messages, alerts and configurations into a command object. It posts that command through the
 * injected generic client to a route under Controle/Comando and returns the server's generic
 * command response, typed to the affected entity. No method validates its arguments or catches
 * failures, so null inputs, transport errors and rejected commands reach the caller exactly as the
 * command constructors and the client produce them. The client is shared by every method and is
 * released by Dispose.
 */
using System;
using System.Collections.Generic;
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Comandos;
using Dominio.Controle.Contratos.Aplicacao;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.Controle.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class ControleComandoServico : IControleComandoServico
    {
        /// <summary>
        /// Set once in the constructor and used by every command method; this service takes
        /// ownership of it and disposes it.
        /// </summary>
        private readonly IClienteGenerico _client;

        public ControleComandoServico(IClienteGenerico client)
        {
            _client = client;
        }

        public void Dispose()
        {
            // The null check only covers a missing client; a non-null client that does not
            // implement IDisposable makes the cast throw InvalidCastException.
            if (_client != null) ((IDisposable)_client).Dispose();
        }

        public RespostaComandoGenerico<ConfiguracaoApp> SalvarAplicacao(string Identificador, string Descricao, int CodigoEmpresa)
        {
            var comando = new SalvarAplicacaoComando(Identificador, Descricao, CodigoEmpresa);

            // The first type argument fixes how the reply is read and the second fixes the body
            // sent, so both must match what the route expects.
            return _client.PostObject<RespostaComandoGenerico<ConfiguracaoApp>,SalvarAplicacaoComando>("Controle/Comando/SalvarAplicacao", comando);
        }

        /// <summary>
        /// The whole script list and the owning application code travel in one command, so the save
        /// is a single request rather than one per script.
        /// </summary>
        public RespostaComandoGenerico<List<ConfiguracaoAppScript>> SalvarScripts(List<ConfiguracaoAppScript> scripts,int codigoApp)
        {
            var comando = new SalvarScriptsComando(scripts, codigoApp);
            return _client.PostObject<RespostaComandoGenerico<List<ConfiguracaoAppScript>>, SalvarScriptsComando>("Controle/Comando/SalvarScripts", comando);
        }

        /// <summary>
        /// Takes the same application value object as SalvarVinculacoes but posts to a different
        /// route and reads the reply as a single table configuration.
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoAppTabela> SalvarTabelasVerticais(Dominio.Controle.ObjetoValor.Aplicacao app)
        {
            var comando = new SalvarTabelasVerticaisComando(app);
            return _client.PostObject<RespostaComandoGenerico<ConfiguracaoAppTabela>, SalvarTabelasVerticaisComando>("Controle/Comando/SalvarTabelasVerticais", comando);
        }

        /// <summary>
        /// Same input as SalvarTabelasVerticais; only the command type, route and reply type
        /// differ.
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoAppVinculacao> SalvarVinculacoes(Dominio.Controle.ObjetoValor.Aplicacao app)
        {
            var comando = new SalvarVinculacoesComando(app);
            return _client.PostObject<RespostaComandoGenerico<ConfiguracaoAppVinculacao>, SalvarVinculacoesComando>("Controle/Comando/SalvarVinculacoes", comando);
        }

        public RespostaComandoGenerico<ConfiguracaoApp> ExcluirAplicacao(int codigoApp)
        {
            var comando = new ExcluirAplicacaoComando(codigoApp);
            return _client.PostObject<RespostaComandoGenerico<ConfiguracaoApp>,ExcluirAplicacaoComando>("Controle/Comando/ExcluirAplicacao", comando);
        }
        /// <summary>
        /// The command type name is plural while the route is singular; the route string passed
        /// here, not the command's name, selects the endpoint.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpMensagens> ExcluirMensagem(int codigo)
        {
            var comando = new ExcluirMensagensComando(codigo);
            return _client.PostObject<RespostaComandoGenerico<AssistenteOpMensagens>, ExcluirMensagensComando>("Controle/Comando/ExcluirMensagem", comando);
        }
        public RespostaComandoGenerico<AssistenteOpMensagens> SalvarMensagemRapida(AssistenteOpMensagens mensagem)
        {
            var comando = new SalvarMensagemComando(mensagem);
            return _client.PostObject<RespostaComandoGenerico<AssistenteOpMensagens>, SalvarMensagemComando>("Controle/Comando/SalvarMensagemRapida", comando);
        }
        public RespostaComandoGenerico<AssistenteOpAlertas> ExcluirAlerta(int codigo)
        {
            var comando = new ExcluirAlertaComando(codigo);
            return _client.PostObject<RespostaComandoGenerico<AssistenteOpAlertas>, ExcluirAlertaComando>("Controle/Comando/ExcluirAlerta", comando);
        }
        public RespostaComandoGenerico<AssistenteOpAlertas> SalvarAlerta(Dominio.Controle.ObjetoValor.Alerta mensagem)
        {
            var comando = new SalvarAlertaComando(mensagem);
            return _client.PostObject<RespostaComandoGenerico<AssistenteOpAlertas>, SalvarAlertaComando>("Controle/Comando/SalvarAlerta", comando);
        }
        /// <summary>
        /// Both configuration operations carry the acting user's code alongside their data, so
        /// callers must supply it for saves and deletes alike.
        /// </summary>
        public RespostaComandoGenerico<AssistenteOpConfig> SalvarConfiguracao(AplicacaoConfig configuracao, int codigoUsuario)
        {
            var comando = new SalvarConfiguracaoComando(configuracao, codigoUsuario);
            return _client.PostObject<RespostaComandoGenerico<AssistenteOpConfig>, SalvarConfiguracaoComando>("Controle/Comando/SalvarConfiguracao", comando);
        }
        public RespostaComandoGenerico<AssistenteOpConfig> ExcluirConfiguracao(int codigo, int codigoUsuario)
        {
            var comando = new ExcluirConfiguracaoComando(codigo, codigoUsuario);
            return _client.PostObject<RespostaComandoGenerico<AssistenteOpConfig>, ExcluirConfiguracaoComando>("Controle/Comando/ExcluirConfiguracao", comando);
        }
    }
}
