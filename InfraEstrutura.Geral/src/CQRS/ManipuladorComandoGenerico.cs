using System;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Transactions;
using System.Data.Entity.Validation;

namespace InfraEstrutura.Geral.CQRS
{
    /// <summary>
    /// Base for command handlers. Executar optionally opens a transaction, runs ExecutarComando,
    /// commits, and turns any exception into a failed response instead of throwing.
    /// </summary>
    public abstract class ManipuladorComandoGenerico<TComando, TContexto> : IManipuladorComandoGenerico<TComando>
        where TComando : InfraEstrutura.Geral.Comando
        where TContexto : class, IContextoDominioMap<TContexto>
    {
        IContextoComandoDominio<TContexto> _contexto;
        IsolationLevel _isolationLevel;
        ContextoTransacao<TContexto> _transacao;
        RepositorioComandoDominioGenerico<TContexto> _repositorio;
        RepositorioTipoComandoTransacao _possuiTransacao;

        /// <summary>
        /// By default no transaction is opened, and Commit only calls SaveChanges.
        /// </summary>
        public ManipuladorComandoGenerico(IContextoComandoDominio<TContexto> contexto, 
                                            RepositorioTipoComandoTransacao transacao = RepositorioTipoComandoTransacao.Nao,
                                            IsolationLevel isolationLevel = IsolationLevel.Serializable )
        {
            _contexto = contexto;
            _possuiTransacao = transacao;
            _isolationLevel = isolationLevel;
        }

        public ILogger Logger { get; set; }

        /// <summary>
        ///   Deve ser utilizado quando o método Executar não tem alguma funcionalidade que deve sobrescrever o método ExecutarCommando
        /// </summary>
        public abstract InfraEstrutura.Geral.CQRS.Comando.IRespostaComando ExecutarComando(TComando comando);

        public RepositorioComandoDominioGenerico<TContexto> Repositorio
        {
            // The repository is created lazily, on first use, over the same context.
            get
            {
                if (_repositorio == null)
                    _repositorio = new RepositorioComandoDominioGenerico<TContexto>(_contexto);

                return _repositorio;
            }
        }
        /// <summary>
        /// Esse método é responsavel por confirmar as açoes do banco de dados e se tem transaçao commita a mesma.
        /// </summary>
        protected void Commit()
        {
            //Se não possui transaçao aberta, realiza o salvamento no banco de dados
            if (!PossuiTransacaoAberta())
                this.Repositorio.SaveChanges();
            else
                _transacao.Commit();            
        }
        /// <summary>
        /// Método que chama o metodo de save do repositorio.
        /// Não pode ser chamado quando existe transaçao aberta
        /// </summary>
        public void SaveChanges()
        {
            if (!PossuiTransacaoAberta())
                this.Repositorio.SaveChanges();
            else
                throw new InvalidOperationException("Você não pode executar o savechanges enquanto possuir transação aberta!!");
        }

        /// <summary>
        /// Esse método é executado pelo conector/Injeçao/Requisicao externa.
        /// </summary>
        public IRespostaComando Executar(TComando comando)
        {
            try
            {
                // The transaction must exist before ExecutarComando runs, so the work it does is
                // enlisted in the scope.
                if (_possuiTransacao == RepositorioTipoComandoTransacao.Sim)
                    BeginTransaction();

                //Chama o manipulador de comando do command generico.
                var resposta = ExecutarComando(comando);
                // A handler that catches its own error answers a failure: its transaction is left
                // uncompleted, so the scope rolls back what it saved.
                if (resposta?.IsSucesso != false || !PossuiTransacaoAberta())
                    Commit();
                return resposta;
            }
            catch (DbEntityValidationException erro) {
                string mensagemErro = string.Empty;
                foreach (var validationErrors in erro.EntityValidationErrors)
                {
                    mensagemErro += string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        mensagemErro += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                   
                }
                if(Logger != null) Logger.LogError(new Exception(mensagemErro));

                // Failures come back with IsSucesso false and the exception in Resposta; the
                // caller must check IsSucesso.
                return new RespostaComandoGenerico<Exception>() { IsSucesso = false, Mensagem = string.Format("Erro ao salvar o item [{0}] , consulte o Elmah", typeof(TComando).FullName), Resposta = new Exception(mensagemErro) };
            }
            catch (Exception ex)
            {
                if(Logger != null) Logger.LogError(ex);
                return new RespostaComandoGenerico<Exception>() { IsSucesso = false, Mensagem = string.Format("Erro ao salvar o item [{0}] , consulte o Elmah [{1}]", typeof(TComando).FullName, ex.Message), Resposta = ex };
            }
            finally
            {
                // The scope ends here, on the thread that opened it: a completed one commits, any
                // other rolls back, and none stays ambient after the command.
                if (_transacao != null)
                {
                    _transacao.Dispose();
                    _transacao = null;
                }
            }
        }

        /// <summary>
        /// Each call replaces the previous transaction object without disposing it.
        /// </summary>
        public void BeginTransaction()
        {
            _transacao = new ContextoTransacao<TContexto>(_contexto, _isolationLevel);
        }

        public Boolean PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// The transaction is disposed before the context, so an uncompleted scope rolls back while
        /// the connection still exists.
        /// </summary>
        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contexto != null) {
                _contexto.Dispose();                
            }

        }
    }
}
