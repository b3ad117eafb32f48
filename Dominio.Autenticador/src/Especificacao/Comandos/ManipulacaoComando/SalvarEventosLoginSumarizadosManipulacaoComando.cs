/*
 * Records a batch of summarized login events. Executar maps every item of comandos.Comandos to a
 * new EventoLoginSumarizado, copying the user, Url, date, Login and Logout values. Each is added
 * through one repository and all are written with one SaveChanges. Messages come from
 * XMLResourceReader using the summarized-event keys of EMensagensRetornoEventosLogin, and
 * exceptions are logged and reported as a failure response.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Contexto.Comum.Tipos;
using Dominio.Autenticador.Enumeradores;
using System.Transactions;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System;
using System.Linq;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
	[ActiveClassUnityCommandHandler]
    public class SalvarEventosLoginSumarizadosManipulacaoComando : IManipuladorComando<SalvarEventosLoginSumarizadosComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contexto;
        private IContextoTransacao _transacao = null;

        private object sync = new object();

        public SalvarEventosLoginSumarizadosManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(SalvarEventosLoginSumarizadosComando comandos)
        {
            lock (sync)
            {
                try
                {
                    var repositorio = new RepositorioComandoDominio<EventoLoginSumarizado, ContextoComum>(_contexto);

	                // An absent or empty batch adds nothing, but the save still runs and success
	                // is returned.
	                if (comandos!= null && comandos.Comandos != null && comandos.Comandos.Any())
	                {
						// Unlike the plain login-event handler, no item is filtered out here. An
						// item with user code 0 is added like any other.
						comandos.Comandos.ForEach(c =>
						{
							// Sumarizado is set to TiposLogicos.False on each new row, the same
							// initial state the plain events get.
							var eventoLogin = new EventoLoginSumarizado
							{
								CodigoUsuario = c.CodigoUsuario,
								Url = c.Url,
								DataEvento = c.DataEvento,
								Login = c.Login,
								Logout = c.Logout,
								Sumarizado = TiposLogicos.False
							};

							repositorio.Adicionar(eventoLogin);
						});
	                }

	                repositorio.SaveChanges();
                    return new RespostaComando
                    {
                        MensagemSucesso = XMLResourceReader.ReadXML(EMensagensRetornoEventosLogin.EventoLoginSumarizadoSalvarSucesso),
                        Sucesso = true
                    };
                }
                catch (Exception ex)
                {
                    // Any exception, whether from building an entity or from the save, ends here.
                    // The caller sees only Sucesso false and the resource text, and the details go
                    // to Logger.
                    Logger.Error(ex);
                    return new RespostaComando
                    {
                        Sucesso = false,
                        MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoEventosLogin.EventoLoginSumarizadoSalvarFalha)
                    };
                }
            }
        }


        #region Métodos IManipuladorComando

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        #endregion

        #region Métodos IDisposable

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }

        #endregion
    }
}
