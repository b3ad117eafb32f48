/*
 * Opens a new app session for a user and closes whichever session of theirs is still open, then
 * reports the outcome as a RespostaComando instead of throwing. Executar copies the command onto a
 * new FiscolAppSessao. It stamps logout on the open session found through the repository, stamps
 * login on the new one, and saves both in one SaveChanges call. The handler keeps the injected
 * context for its lifetime: BeginTransaction wraps that same context and Dispose disposes it.
 */
using AutoMapper;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class RegistrarFiscolAppSessaoManipulacaoComando : IManipuladorComando<RegistrarFiscolAppSessaoComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public RegistrarFiscolAppSessaoManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
            // The command-to-entity map is registered in AutoMapper's static configuration on
            // every construction, so it exists before Executar's Mapper.Map call needs it.
            Mapper.CreateMap<RegistrarFiscolAppSessaoComando, FiscolAppSessao>();
        }

        public object Executar(RegistrarFiscolAppSessaoComando comando)
        {
            try
            {
                var novaSessao = new FiscolAppSessao();
                Mapper.Map(comando, novaSessao);
                var repositorio = new RepositorioComandoDominio<FiscolAppSessao, ContextoDemandaTarefa>(_contexto);
                

                // Only the first session with a null logout for this user is closed; if there is
                // none, only the new session is added.
                var sessaoValida = repositorio.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarSessaoPorCodigoUsuarioEDataLogoutNula(comando.CodigoUsuario)).FirstOrDefault();
                if (sessaoValida != null)
                {
                    sessaoValida.DataHoraLogout = DateTime.Now;
                    // Last access is set to the same instant as logout, so a closed session's two
                    // timestamps match.
                    sessaoValida.DataHoraUltimoAcesso = sessaoValida.DataHoraLogout.Value;
                    repositorio.Atualizar(sessaoValida);
                }
                
                // Login and last access share one value, so a fresh session starts with both
                // timestamps equal.
                novaSessao.DataHoraLogin = DateTime.Now;
                novaSessao.DataHoraUltimoAcesso = novaSessao.DataHoraLogin;
                repositorio.Adicionar(novaSessao);
                repositorio.SaveChanges();
                return new RespostaComando { Objeto = null, MensagemSucesso = "Sessao registrada com sucesso", Sucesso = true };
            }
            catch (DbEntityValidationException ex)
            {
                string mensagemErro = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {
                    // After each entity's header, its validation errors are appended as "-
                    // Propriedade" fragments, and the text is wrapped in a new Exception only so
                    // Logger.Error can record it.
                    mensagemErro = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        mensagemErro += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(mensagemErro));
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar a sessao, consulte o Elmah" };
            }
            catch (Exception ex)
            {
                // Any other failure is logged as thrown and mapped to the same failure response,
                // so Executar itself does not throw to its caller.
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar a sessao, consulte o Elmah" };
            }
        }

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por quem o executa.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // Nothing in this class clears the field, so once BeginTransaction has run this keeps
            // returning true.
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
