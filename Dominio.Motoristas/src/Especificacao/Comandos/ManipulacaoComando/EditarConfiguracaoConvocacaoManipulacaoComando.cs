/*
 * Creates or updates a company's summons configuration from the command values and returns the
 * saved entity. Executar looks the record up by CodigoEmpresa, then either copies the four
 * settings onto it or builds a new row, and saves once. Unlike the attachment delete handler, it
 * does not catch exceptions, so they reach the caller. The handler owns the context and releases
 * it in Dispose, together with any transaction opened on it.
 */
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{

    [ActiveClassUnityCommandHandler]
    public class EditarConfiguracaoConvocacaoManipulacaoComando : IManipuladorComando<EditarConfiguracaoConvocacaoComando>, IDisposable
    {

        #region Propriedades em memória

        IContextoComandoDominio<ContextoMotoristas> _contextoAtual = null;
        IContextoTransacao _transacao = null;
        object sync = new object();

        #endregion

        #region Construtores e Destrutores
        public EditarConfiguracaoConvocacaoManipulacaoComando(IContextoComandoDominio<ContextoMotoristas> contexto)
        {
            _contextoAtual = contexto;
        }

        #endregion

        #region Métodos Públicos
        public object Executar(EditarConfiguracaoConvocacaoComando comando)
        {
            // Holding the per-instance lock across lookup and save keeps two calls on this handler
            // from both finding no row and both inserting.
            lock (sync)
            {
                RepositorioComandoDominio<ConfiguracaoConvocacao, ContextoMotoristas> repositorioConfiguracaoConvocacao = new RepositorioComandoDominio<ConfiguracaoConvocacao, ContextoMotoristas>(_contextoAtual);

                // FirstOrDefault takes the first match, so if the company has more than one row
                // only that one is updated, and a null result sends control to the insert branch.
                var convocacao = repositorioConfiguracaoConvocacao.CarregarPorEspecificacoes(EspecificacaoConvocacaoMotorista.CarregarConfiguracaoConvocacao(comando.CodigoEmpresa)).FirstOrDefault();

                if (convocacao != null)
                {
                    convocacao.PeriodoReincidencia = comando.PeriodoReincidencia;
                    convocacao.PrazoVencimentoConvocacao = comando.PrazoVencimentoConvocacao;
                    convocacao.TermoRelatorio = comando.TermoRelatorio;
                    convocacao.TermoConvocacao = comando.TermoConvocacao;
                    repositorioConfiguracaoConvocacao.Atualizar(convocacao);
                }
                else
                {
                    // Example: company 7 with no row gets a new one with CodigoEmpresa 7; a second
                    // call for company 7 then finds that row and updates it in place.
                    convocacao = new ConfiguracaoConvocacao()
                    {
                        CodigoEmpresa = comando.CodigoEmpresa,
                        PeriodoReincidencia = comando.PeriodoReincidencia,
                        PrazoVencimentoConvocacao = comando.PrazoVencimentoConvocacao,
                        TermoRelatorio = comando.TermoRelatorio,
                        TermoConvocacao = comando.TermoConvocacao
                    };

                    repositorioConfiguracaoConvocacao.Adicionar(convocacao);
                }

                repositorioConfiguracaoConvocacao.SaveChanges();

                return new RespostaComando()
                {
                    Objeto = convocacao,
                    Sucesso = true
                };
            }
        }

        /// <summary>
        /// Defaults to ReadUncommitted; the transaction is kept so that PossuiTransacaoAberta and
        /// Dispose can see it.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<ContextoMotoristas>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion
    }

}
