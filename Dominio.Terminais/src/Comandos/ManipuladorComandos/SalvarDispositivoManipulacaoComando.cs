/*
 * Creates or edits a terminal device record. Unlike the other handlers, it implements
 * IManipuladorComando itself and builds its own repository over the injected context, opening its
 * own transaction through BeginTransaction. A command with a positive Codigo only edits the stored
 * row's description. Otherwise a new row is inserted and saved to obtain its Codigo, given an
 * Identificador derived from that code and saved again, all before the commit. Errors are logged
 * and returned as an unsuccessful RespostaComando.
 */
using System;
using AutoMapper;
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Utils;
using System.Data.Entity.Validation;
using System.Transactions;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarDispositivoManipulacaoComando : IManipuladorComando<SalvarDispositivoComando>, IDisposable
    {
        #region [ Campos ]

        private InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoTerminais> _contexto;
        /// <summary>
        /// Holds the last transaction opened by BeginTransaction; Dispose releases it along with
        /// the context.
        /// </summary>
        private IContextoTransacao _transacao;

        #endregion [ /Campos ]

        #region [ Método Construtor ]

        public SalvarDispositivoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoTerminais> contexto)
        {
            _contexto = contexto;
            // Registers the AutoMapper maps for this handler. Executar relies on the
            // DispositivoEdicao map to copy the command's device into a fresh entity.
            Mapper.CreateMap<DispositivoEdicao, DispositivosTerminal>();
            Mapper.CreateMap<DispositivosTerminal, DispositivosTerminal>();
        }

        #endregion [ /Método Construtor ]

        #region [ Métodos Públicos ]

        public object Executar(SalvarDispositivoComando comando)
        {
            try
            {
                string mensagemSucesso = XMLResourceReader.ReadXML(EMensagensRetornoDispositivo.DispositivoSalvarSucesso);
                RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais> repositorioDispositivosTerminal = new RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais>(_contexto);

                DispositivosTerminal dispositivosTerminalPersistir = new DispositivosTerminal();
                // Fills a fresh entity from the command. In the edit branch it only supplies
                // Codigo and Descricao.
                Mapper.Map(comando.Dispositivo, dispositivosTerminalPersistir);
                
                using (IContextoTransacao transacao = BeginTransaction())
                {
                    if (comando.Dispositivo.Codigo > 0)
                    {
                        // Only the description of the stored device changes; no other field sent
                        // in the command reaches the database. If no row has this code, the null
                        // result makes the next line throw, and the generic catch turns that into
                        // a failure.
                        DispositivosTerminal dispositivosTerminalEditar = repositorioDispositivosTerminal.CarregarPorCodigo(dispositivosTerminalPersistir.Codigo);
                        dispositivosTerminalEditar.Descricao = dispositivosTerminalPersistir.Descricao;
                        repositorioDispositivosTerminal.Atualizar(dispositivosTerminalEditar);
                        mensagemSucesso = XMLResourceReader.ReadXML(EMensagensRetornoDispositivo.DispositivoEditarSucesso);
                    }
                    else
                    {
                        dispositivosTerminalPersistir.DataAtualizacaoStatus = DateTime.Now;
                        repositorioDispositivosTerminal.Adicionar(dispositivosTerminalPersistir);
                        // This first save lets the new entity receive its Codigo, which the
                        // command's GeradorIdentificador needs. The second save below then writes
                        // the Identificador.
                        repositorioDispositivosTerminal.SaveChanges();
                        dispositivosTerminalPersistir.Identificador = comando.GeradorIdentificador(dispositivosTerminalPersistir.Codigo);
                        repositorioDispositivosTerminal.Atualizar(dispositivosTerminalPersistir);
                    }

                    repositorioDispositivosTerminal.SaveChanges();
                    transacao.Commit();
                }

                // In both branches Objeto is the entity mapped from the command, so after an edit
                // it is not the row loaded from the database.
                return new RespostaComando
                {
                    Objeto = dispositivosTerminalPersistir,
                    MensagemSucesso = mensagemSucesso,
                    Sucesso = true
                };
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds the logged text from each failing entity's type name and state, plus one
                // formatted line per invalid property. The caller only sees the generic failure
                // message.
                string mensagemErro = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    mensagemErro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoDispositivo.DispositivoSalvarValidacaoEntityFalha), validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        mensagemErro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoDispositivo.DispositivoSalvarValidacaoEntityPropriedadeFalha), validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(mensagemErro));
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoDispositivo.DispositivoSalvarFalha)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoDispositivo.DispositivoSalvarFalha)
                };
            }
        }

        #endregion

        #region [ Implementações ]

        #region IManipuladorComando<SalvarDispositivoComando>

        /// <summary>
        /// Opens a transaction scope on the handler's context; it is kept so PossuiTransacaoAberta
        /// and Dispose can see it.
        /// </summary>
        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // The isolation level defaults to ReadUncommitted, which is what Executar gets because
            // it calls this method without arguments.
            _transacao = new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoTerminais>(_contexto, isolationLevel);

            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // Returns true once BeginTransaction has stored a transaction in the field.
            return _transacao != null;
        }

        #endregion IManipuladorComando<SalvarDispositivoComando>

        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            // The handler disposes the context it was given in its constructor, so that context
            // cannot be used after the handler is disposed.
            if (_contexto != null)
                _contexto.Dispose();
        }

        #endregion [ /Implementações ]
    }
}
