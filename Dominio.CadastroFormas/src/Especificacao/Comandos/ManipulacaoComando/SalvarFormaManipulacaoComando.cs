/*
 * Handles the save-form command under a per-instance lock. It looks up an existing form with the
 * same identifier and description, inserts a new form in editing status with that match as its
 * origin, publishes a cache-refresh message with the new code, and then inserts a group link row.
 * The injected context is shared by both repositories and by any transaction begun here, and
 * Dispose releases it together with the last producer.
 */
namespace Dominio.CadastroFormas.Especificacao.Comandos.ManipulacaoComando
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Contexto.CadastroFormas.DB;
    using Contexto.CadastroFormas.Entidades;
    using Dominio.CadastroFormas.Especificacao.Comandos;
    using Dominio.CadastroFormas.ObjetoValor;
    using Contexto.CadastroFormas.Tipos;
    using Dominio.CadastroFormas.ObjetoValor.Eventos;
    using InfraEstrutura;
    using InfraEstrutura.ActiveMQ;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS.Dominio;
    using InfraEstrutura.Geral.Dominio.Contexto;

    [ActiveClassUnityCommandHandler]
    public class SalvarFormaManipulacaoComando
        : IManipuladorComando<SalvarFormaComando>, IDisposable
    {
        #region [ Fields ]
        /// <summary>
        /// Each cache send assigns a new producer here, replacing the previous reference, so
        /// Dispose releases only the one held last.
        /// </summary>
        private Produtor _produtor;
        private IContextoComandoDominio<ContextoCadastroFormas> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        /// <summary>
        /// This lock object belongs to this instance, so concurrent Executar calls on the same
        /// handler run one at a time while separate instances do not block each other.
        /// </summary>
        private object sync = new object();

        #endregion

        #region [ Construtor ]

        public SalvarFormaManipulacaoComando(IContextoComandoDominio<ContextoCadastroFormas> contexto)
        {
            this._contextoAtual = contexto;
            // Registers the FormaOV to Forma map on AutoMapper's static Mapper each time a handler
            // is constructed.
            AutoMapper.Mapper.CreateMap<FormaOV, Forma>();
        }

        /// <summary>
        /// Realiza salvamento da forma
        /// </summary>
        /// <param name="comando">Comando com informações a serem persistidas</param>
        /// <returns>Resposta do processamento do comando</returns>
        public object Executar(SalvarFormaComando comando)
        {
            lock (sync)
            {
                try
                {
                    var entidade = new RepositorioComandoDominio<Forma, ContextoCadastroFormas>(this._contextoAtual);
                    var _entidadeForma = CadastroFormas.Especificacao.CadastroFormasEspecificacao.ConsultarFormaExistente(comando.IdentificadorEntidade, comando.DescricaoEntidade);
                    // FirstOrDefault yields null when no form matches, which later leaves
                    // CodigoFormaOrigem null instead of throwing.
                    Forma forma = entidade.CarregarPorEspecificacoes(_entidadeForma).FirstOrDefault();

                    var entidadeVinculoForma = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(this._contextoAtual);
                    var _entidadeVinculoForma = CadastroFormas.Especificacao.CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorGrupo(comando.CodigoGrupoEntidade);

                    #region [ Construindo Forma ]
                    Forma formaNova = new Forma();
                    formaNova.Descricao = comando.DescricaoEntidade;
                    formaNova.Identificador = comando.IdentificadorEntidade;
                    formaNova.Tipo = 4;
                    formaNova.Apagado = "F";
                    formaNova.CodigoEmpresa = comando.CodigoEmpresa;
                    formaNova.StatusForma = (int)StatusForma.Edicao;
                    formaNova.CodigoFormaOrigem = forma?.Codigo;
                    entidade.Adicionar(formaNova);
                    // The save comes first because the cache message and the link row both read
                    // formaNova.Codigo, and they read it only after this call.
                    entidade.SaveChanges();
                    #endregion
                    // The boolean result is ignored: a failed send is logged inside the method,
                    // and the link row is still written.
                    this.EnviarComandoAtualizarCacheForma(formaNova.Codigo);
                    #region [ Construindo vinculo entidade ]
                    TabelaVerticalRepositorioForma vinculoEntidadeForma = new TabelaVerticalRepositorioForma();
                    vinculoEntidadeForma.CodigoForma = formaNova.Codigo;
                    vinculoEntidadeForma.CodigoGrupo = comando.CodigoGrupoEntidade;
                    vinculoEntidadeForma.Apagado = "T";
                    entidadeVinculoForma.Adicionar(vinculoEntidadeForma);
                    entidadeVinculoForma.SaveChanges();
                    #endregion

                    return new InfraEstrutura.RespostaComando() { Sucesso = true, MensagemSucesso = "Ok" };
                }
                catch (Exception e)
                {
                    // Any exception from the lookup, either save or the send setup ends here and
                    // is returned as Sucesso false. This method does not remove rows that were
                    // saved before the failure.
                    InfraEstrutura.Logger.Error(e);
                    return new InfraEstrutura.RespostaComando() { Sucesso = false, MensagemSucesso = "Erro ao salvar forma." };
                }
            }
        }

        #endregion

        #region IManipuladorComando<SalvarFormaComando>

        /// <summary>
        /// Guarda a transação aberta no campo, para PossuiTransacaoAberta.
        /// </summary>
        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // Replaces any earlier transaction reference and runs on the same context as the
            // repositories, using ReadUncommitted unless the caller passes another level.
            _transacao = new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoCadastroFormas>(_contextoAtual, isolationLevel);

            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // Stays true once BeginTransaction has run, since nothing in this class sets the field
            // back to null.
            return _transacao != null;
        }

        #endregion IManipuladorComando<SalvarFormaComando>

        #region [ Implementations ]
        /// <summary>
        /// Dispose para limpar a memoria ao termino do processamento
        /// </summary>
        public void Dispose()
        {
            // Also disposes the injected context, so the handler owns it and the context must not
            // be reused after disposal.
            if (_contextoAtual != null)
                _contextoAtual.Dispose();

            if (_produtor != null)
                _produtor.Dispose();
        }
        #endregion

        #region [ Funcoes Especificas ]

        /// <summary>
        /// Metodo responsavel por enviar a mensagem para o produtor da fila de atualização do cache da forma.
        /// </summary>
        /// <param name="codigoForma">Codigo da forma a ser atualizada no cache.</param>
        /// <returns>Condição com o processo criado com sucesso ou não</returns>
        public bool EnviarComandoAtualizarCacheForma(int codigoForma)
        {
            try
            {
                var comando = AtualizarCacheForma.GetPacoteEvento(codigoForma);

                // Creates a new producer for the cache-import queue on every call and keeps it in
                // the field.
                this._produtor = Produtor.CreateInstance(TipoMQ.RotogramaImportarCacheFormas);

                _produtor.SendMessage(comando.ToJson());

                return true;
            }
            catch (Exception e)
            {
                // Failures while building, creating or sending are logged and reported as false
                // instead of being thrown to Executar.
                InfraEstrutura.Logger.Error(e);
                return false;
            }
        }
        #endregion
    }
}
