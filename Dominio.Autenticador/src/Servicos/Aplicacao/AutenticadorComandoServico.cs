/*
 * Exposes the authenticator's write operations as calls to a remote command API. Each public
 * method other than Dispose builds a command object from its arguments and posts it through the
 * injected client to a fixed route under "Autenticador/Comando/". The server's RespostaComando is
 * returned unchanged, with no local validation or retry. The batch methods map a list of domain
 * records into per-item commands, wrap them in one collection command and send them in a single
 * request. The injected client is the only shared state, and Dispose releases it, so no call
 * should be made after disposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aplicacao.Geral;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Contratos.Aplicacao;
using Dominio.Autenticador.Entidades;
using Dominio.Autenticador.Especificacao.Comandos;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Servicos.Aplicacao
{
    /// <summary>
    /// Holds nothing but the client, so calls do not depend on each other and can come in any
    /// order. Dispose disposes the injected client, so a client instance shared with another owner
    /// would be closed for that owner too.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public class AutenticadorComandoServico : IAutenticadorComandoServico, IDisposable
    {
        /// <summary>
        /// Transport used for every request. It is set once in the constructor and never replaced.
        /// </summary>
        readonly IClienteGenerico _client;

        // ReSharper disable once SuggestBaseTypeForParameter
        public AutenticadorComandoServico(IClienteGenerico client)
        {
            // There is no null check here, so a null client only fails with a
            // NullReferenceException on the first command or on Dispose.
            _client = client;
        }
        #region Interface

        public RespostaComando PermitirAcessoAplicativosTodosUsuarios(int codigoAplicativo, bool permitirTodosUsuarios)
        {
            var parms = new PermitirAcessoAplicativosComando(codigoAplicativo, permitirTodosUsuarios);
            // The generic arguments fix the response type and the command type that is serialized.
            // The route literal is the only thing that binds this call to the server endpoint, so
            // renaming the method does not affect routing.
            return _client.PostObject<RespostaComando, PermitirAcessoAplicativosComando>(
                "Autenticador/Comando/PermitirAcessoAplicativosTodosUsuarios", parms);
           }

        public RespostaComando SalvarAplicativo(AplicativoDalnoliaOV aplicativo)
        {
            var parms = new SalvarAplicativoComando(aplicativo);
            // The route literal is SalvarAplicativoUsuario, not a name taken from the method, so
            // any change must keep it matching the server.
            return _client.PostObject<RespostaComando, SalvarAplicativoComando>("Autenticador/Comando/SalvarAplicativoUsuario", parms);
        }

        public RespostaComando SalvarUsuario(UsuarioAutenticadorOV usuario)
        {
            var parms = new SalvarUsuarioComando(usuario);
            // This posts to the AtribuirAcessoAplicativos route rather than one named after the
            // method. Searching the server by method name will not find the endpoint.
            return _client.PostObject<RespostaComando, SalvarUsuarioComando>("Autenticador/Comando/AtribuirAcessoAplicativos", parms);
           }

        public RespostaComando GravarUsuarioLog(UsuarioAutenticadorLog log)
        {
            var parms = new GravarUsuarioLogComando(log);
            return _client.PostObject<RespostaComando, GravarUsuarioLogComando>("Autenticador/Comando/GravarUsuarioLog", parms);
        }

        public RespostaComando BloquearUsuario(int codigoUsuario)
        {
            var parms = new BloquearUsuarioComando(codigoUsuario);
            return _client.PostObject<RespostaComando, BloquearUsuarioComando>("Autenticador/Comando/BloquearUsuarioPorCodigo", parms);
        }

        public RespostaComando RemoverAplicativo(int codigoAplicativo)
        {
            var parms = new RemoverAplicativoComando(codigoAplicativo);
            return _client.PostObject<RespostaComando, RemoverAplicativoComando>("Autenticador/Comando/RemoverAplicativo", parms);
        }

        public RespostaComando RemoverUsuario(int codigoUsuario)
        {
            var parms = new RemoverUsuarioComando(codigoUsuario);
            return _client.PostObject<RespostaComando, RemoverUsuarioComando>("Autenticador/Comando/RemoverUsuarioPorCodigo", parms);
        }

        public RespostaComando RenomearPasta(int codigoPasta, string descricao)
        {
            var parms = new RenomearPastaComando(codigoPasta, descricao);
            return _client.PostObject<RespostaComando, RenomearPastaComando>("Autenticador/Comando/RenomearPastaPorCodigo", parms);
        }

        public RespostaComando SalvarPasta(PastaAutenticadorOV pastaAutenticador)
        {
            var parms = new SalvarPastaComando(pastaAutenticador);
            return _client.PostObject<RespostaComando, SalvarPastaComando>("Autenticador/Comando/SalvarPasta", parms);
        }

        public void Dispose()
        {
            // Disposes the client that was passed in, even though this class did not create it.
            _client.Dispose();
        }

        public RespostaComando SalvarAplicativoFavorito(int codigoAplicativo, int codigoUsuario, string favorito,
                                                        int codigoPasta)
        {
            // The favorite flag travels as a string, so the server decides which values it
            // accepts.
            var parms = new AplicativoFavoritoComando(codigoAplicativo, codigoUsuario, favorito, codigoPasta);
           return _client.PostObject<RespostaComando, AplicativoFavoritoComando>("Autenticador/Comando/SalvarAplicativoFavorito", parms);
        }

        public RespostaComando SalvarAplicativoPasta(int codigoAplicativo, int codigoPasta, int codigoUsuario)
        {
            var parms = new SalvarAplicativoPastaComando(codigoAplicativo, codigoPasta, codigoUsuario);
            return _client.PostObject<RespostaComando, SalvarAplicativoPastaComando>("Autenticador/Comando/SalvarAplicativoPasta", parms);
        }

        public RespostaComando AlterarLocalPasta(int codigoPastaOrigem, int codigoPastaDestino, int codigoUsuario)
        {
            var parms = new MoverPastaComando(codigoPastaOrigem, codigoPastaDestino, codigoUsuario);
            return _client.PostObject<RespostaComando, MoverPastaComando>("Autenticador/Comando/AlterarLocalPasta", parms);
        }

        public RespostaComando RemoverPasta(int codigoPasta)
        {
            var parms = new RemoverPastaComando(codigoPasta);
            return _client.PostObject<RespostaComando, RemoverPastaComando>("Autenticador/Comando/RemoverPasta", parms);
        }

        public RespostaComando ImportarAplicativosAutenticadorExterno(int codigoAutenticadorPai, IEnumerable<AplicativoDalnolia> aplicativos)
        {
           // The whole collection goes in one command and one request, so the size of the request
           // grows with the number of applications.
           var parms = new ImportacaoAutenticadorComando(codigoAutenticadorPai, aplicativos);
           return _client.PostObject<RespostaComando, ImportacaoAutenticadorComando>("Autenticador/Comando/ImportarAplicativosAutenticadorExterno", parms);
            }

        public RespostaComando AlterarSenha(int codigoUsuario, string senhaAtual, string novaSenha)
        {
            // The current and new passwords are both sent as plain strings in the command body.
            // Any check on the current password happens on the server.
            var parms = new AlterarSenhaComando(codigoUsuario, senhaAtual, novaSenha);
            return _client.PostObject<RespostaComando, AlterarSenhaComando>("Autenticador/Comando/AlterarSenhaUsuarioAutenticador", parms);
        }

        public RespostaComando SalvarVinculoUsuarioAplicativo(string guid, int CodigoApp, int codigoUsuario)
        {
            var parms = new SalvarVinculoUsuarioAplicativoComando(guid, CodigoApp, codigoUsuario);
            return _client.PostObject<RespostaComando, SalvarVinculoUsuarioAplicativoComando>("Autenticador/Comando/SalvarVinculoUsuarioAplicativo", parms);

        }

        public RespostaComando VincularUsuario(int UsuarioAutenticador, int CodigoUsuario, int EmpresaUsuario)
        {
            var parms = new VincularUsuarioComando(UsuarioAutenticador, CodigoUsuario, EmpresaUsuario);
            // This overload and the two-argument one below share the same route and command type
            // but use different constructors. The server therefore receives the same command shape
            // with different fields filled.
            return _client.PostObject<RespostaComando, VincularUsuarioComando>("Autenticador/Comando/VincularUsuario", parms);
        }
        /// <summary>
        /// Move um aplicativo para home pasta
        /// </summary>
        /// <param name="codigoAplicativo">Codigo do APP</param>
        /// <param name="tipo">Tipo da pasta de origem</param>
        /// <param name="codigoUsuario">Codigo do Usuario</param>
        /// <returns>Resposta do comando</returns>
        public RespostaComando MoverItemParaHome(int codigoAplicativo, int tipo, int codigoUsuario)
        {
            var parms = new MoverAplicativoHomeComando(codigoAplicativo, tipo, codigoUsuario);
            return _client.PostObject<RespostaComando, MoverAplicativoHomeComando>("Autenticador/Comando/MoverAplicativoHome", parms);
        }
        #endregion
        #region Interface Autenticação Dupla

        public RespostaComando VincularUsuario(int codigoAutenticador, int codigoUsuarioGis)
        {
            var parms = new VincularUsuarioComando(codigoAutenticador, codigoUsuarioGis);
            // This is the two-argument form of VincularUsuario. It reaches the same endpoint as
            // the three-argument overload above.
            return _client.PostObject<RespostaComando, VincularUsuarioComando>("Autenticador/Comando/VincularUsuario", parms);
            }

        public RespostaComando VincularUsuarioDashboard(int codigoUsuarioGis, int codigoUsuarioDashboard, string senha)
        {
            var parms = new VincularUsuarioDashboardComando(codigoUsuarioGis, codigoUsuarioDashboard, senha);
            return _client.PostObject<RespostaComando, VincularUsuarioDashboardComando>("Autenticador/Comando/VincularUsuarioDashboard", parms);
        }


        public RespostaComando AtivarVinculoUsuario(int codigoAtivo, int? codigoInativo)
        {
            // The inactive code may be null and is passed through unchanged. Only the server gives
            // meaning to its absence.
            var parms = new AtivarVinculoUsuarioComando(codigoAtivo, codigoInativo);
            return _client.PostObject<RespostaComando, AtivarVinculoUsuarioComando>("Autenticador/Comando/AtivarVinculoUsuario", parms);
        }

        #endregion

        /// <summary>
        /// Parses with the current culture. If parsing fails, TryParse leaves the value at
        /// default(DateTime), so an input such as "abc" yields 01/01/0001 00:00:00 instead of
        /// throwing an exception.
        /// </summary>
        private DateTime ConverteData(string data)
        {
            var dataEvento = default(DateTime);
            DateTime.TryParse(data, out dataEvento);
            return dataEvento;
        }

       public RespostaComando SalvarEventoLogin(List<DadosLoginOV> dadosLogin)
        {
            // The batch pattern builds one wrapper command whose Comandos list holds one item per
            // input, then sends it with one POST.
            var comandos = new SalvarEventosLoginComando();
            var parametros = new List<SalvarEventoLoginComando>();
            // A null list throws here before anything is sent. An empty list still posts a wrapper
            // with an empty Comandos. For example, three DadosLoginOV items produce three
            // SalvarEventoLoginComando items in one request.
            dadosLogin.ForEach(i => 
                               parametros.Add(new SalvarEventoLoginComando(i.Url, i.CodigoUsuario, i.DataHoraEvento)));
            comandos.Comandos = parametros;
            return _client.PostObject<RespostaComando, SalvarEventosLoginComando>("Autenticador/Comando/SalvarEventosLogin", comandos);
        }
        public RespostaComando AlterarEventosLoginSumarizados(List<EventoLogin> eventos)
        {
           var comandos = new AlterarEventosLoginSumarizadosComando();
            var parametros = new List<AlterarEventoLoginSumarizadoComando>();
            // Only Codigo and Sumarizado are copied from each event. Every other field of
            // EventoLogin is left out of the request.
            eventos.ForEach(i => parametros.Add(new AlterarEventoLoginSumarizadoComando(i.Codigo, i.Sumarizado)));
            comandos.Comandos = parametros;
            return _client.PostObject<RespostaComando, AlterarEventosLoginSumarizadosComando>("Autenticador/Comando/AlterarEventosLoginSumarizadosComando", comandos);
        }
        public RespostaComando SalvarEventoLoginSumarizado(List<EventoLoginSumarizado> eventos)
        {
            var comandos = new SalvarEventosLoginSumarizadosComando();
            var parametros = new List<SalvarEventoLoginSumarizadoComando>();
            // The first and third constructor arguments are the constants 0 and "" for every item.
            // Only user code, URL, event date, login and logout come from each event.
            eventos.ForEach(i => parametros.Add(new SalvarEventoLoginSumarizadoComando(0,i.CodigoUsuario, "",i.Url, i.DataEvento, i.Login, i.Logout)));
            comandos.Comandos = parametros;
            return _client.PostObject<RespostaComando, SalvarEventosLoginSumarizadosComando>("Autenticador/Comando/SalvarEventosLoginSumarizados", comandos);
        }
        public RespostaComando SalvarUsuariosAcesso(List<UsuarioAcesso> acessosUsuarios)
        {
            var comandos = new SalvarUsuariosAcessoComando();
            var parametros = new List<SalvarUsuarioAcessoComando>();
            // The first, fifth and sixth arguments are fixed (0, "F" and 2) for every item. Only
            // the user code and the login and logout times vary per record.
            acessosUsuarios.ForEach(i => parametros.Add( new SalvarUsuarioAcessoComando(0, i.CodigoUsuario, i.DataHoraLogin, i.DataHoraLogout, "F",2)));
            comandos.Comandos = parametros;
            return _client.PostObject<RespostaComando, SalvarUsuariosAcessoComando>("Autenticador/Comando/SalvarUsuariosAcesso", comandos);
        }
        public RespostaComando AlterarEventosLoginSumParaContabilizados(List<EventoLoginSumarizado> eventos)
        {
             // Reuses the command types of AlterarEventosLoginSumarizados but takes
             // EventoLoginSumarizado and posts to a different route. The server tells the two
             // operations apart only by the route.
             var comandos = new AlterarEventosLoginSumarizadosComando();
            var parametros = new List<AlterarEventoLoginSumarizadoComando>();
            eventos.ForEach(i => parametros.Add(new AlterarEventoLoginSumarizadoComando(i.Codigo, i.Sumarizado)));
            comandos.Comandos = parametros;
            return _client.PostObject<RespostaComando, AlterarEventosLoginSumarizadosComando>("Autenticador/Comando/AlterarEventosLoginSumParaContabilizados", comandos);
        }

        public RespostaComando ResetarSenha(int codigoUsuario)
        {
            var comandos = new ResetarSenhaComando();
            // The user code is set through a property after construction rather than passed to a
            // constructor. This is the only field the request carries.
            comandos.CodigoUsuario = codigoUsuario;
           return _client.PostObject<RespostaComando, ResetarSenhaComando>("Autenticador/Comando/ResetarSenha", comandos);
        }

        public RespostaComando SalvarConfiguracaoMapa(EMapType mapa, string chaveMapa, int codigoEmpresa)
        {
            // The map type enum, the key string and the company code are forwarded as they are.
            // Their serialized form depends on how the client encodes the enum.
            var comando = new SalvarConfiguracaoMapaComando(mapa, chaveMapa, codigoEmpresa);
            return _client.PostObject<RespostaComando, SalvarConfiguracaoMapaComando>("Autenticador/Comando/SalvarConfiguracaoMapa", comando);
        }

        public RespostaComando DesvincularUsuarioGis(VinculoUsuarios vinculacao)
        {
            // The whole VinculoUsuarios object is wrapped, so every field it has is part of the
            // request sent to DesvincularUsuarioGis.
            var comando = new DesvincularUsuarioGisComando(vinculacao);
            return _client.PostObject<RespostaComando, DesvincularUsuarioGisComando>("Autenticador/Comando/DesvincularUsuarioGis", comando);


        }
    }


}
