/*
 * Handles the command that sets, for each driver alarm type, whether it may lead to a convocação.
 * Executar parses the codes in the submitted ItemSelecionavel list and loads the matching
 * TipoAlarmeMotorista rows through one specification. It changes PermitirConvocacao only where
 * Selected differs from the stored flag, logging each change through ILogMotorista with the user's
 * code, then saves once. Any exception is caught, logged and returned as a failed RespostaComando.
 */
using Contexto.Motoristas.Entidades;
using Contexto.Motoristas.Projecoes;
using Dominio.Motoristas.Enumeradores;
using Dominio.Motoristas.Log;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;

namespace Dominio.Motoristas.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarAlarmesPassiveisConvocacaoManipulacaoComando : IManipuladorComando<SalvarAlarmesPassiveisConvocacaoComando>, IDisposable
    {
        private object sync = new object();
        private IContextoComandoDominio<Contexto.Motoristas.DB.ContextoMotoristas> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private ILogMotorista _logMotorista = null;

        #region Construtores

        public SalvarAlarmesPassiveisConvocacaoManipulacaoComando(IContextoComandoDominio<Contexto.Motoristas.DB.ContextoMotoristas> contexto,
            ILogMotorista logMotorista)
        {
            _contextoAtual = contexto;
            _logMotorista = logMotorista;
        }

        #endregion Construtores

        #region Métodos Públicos

        public object Executar(SalvarAlarmesPassiveisConvocacaoComando comando)
        {
            try
            {
                // Each Value must hold an integer alarm code. A non-numeric Value makes int.Parse
                // throw, and the catch below turns that into a failed response.
                var listaCodigoAlarmes = comando.ListaAlarmes.Select(a => int.Parse(a.Value));
                var repTipoAlarmeMotorista = new RepositorioComandoDominio<TipoAlarmeMotorista, Contexto.Motoristas.DB.ContextoMotoristas>(_contextoAtual);
                var espTiposAlarmesMotoristaPorCodigo = EspecificacaoConvocacaoMotorista.CarregarTiposAlarmesMotoristasPorCodigo(listaCodigoAlarmes);
                // ToList loads the types once, so the loop matches items in memory instead of
                // querying for each one.
                var tiposAlarmesMotoristas = repTipoAlarmeMotorista.CarregarPorEspecificacoes(espTiposAlarmesMotoristaPorCodigo).ToList();

                foreach (var item in comando.ListaAlarmes)
                {
                    // The lock belongs to this instance and is taken per item, so it serializes
                    // only loops on the same handler.
                    lock (sync)
                    {
                        // SingleOrDefault throws if two loaded types share the same
                        // CodigoAlarmeEvento.
                        var tipoAlarmeMotorista = tiposAlarmesMotoristas.SingleOrDefault(a => a.CodigoAlarmeEvento == int.Parse(item.Value));

                        // selected holds the stored state, which is true when PermitirConvocacao
                        // is T. Example: a stored T with the item unselected differs, so the flag
                        // becomes F and one log call follows.
                        bool selected = tipoAlarmeMotorista.PermitirConvocacao == TipoReincidencia.Reincidente.Descricao();

                        // Items whose Selected matches the stored flag are skipped, so
                        // resubmitting an unchanged list updates and logs nothing.
                        if (selected != item.Selected)
                        {
                            if (item.Selected)
                                tipoAlarmeMotorista.PermitirConvocacao = TipoReincidencia.Reincidente.Descricao();
                            else
                                tipoAlarmeMotorista.PermitirConvocacao = TipoReincidencia.NaoReincidente.Descricao();

                            repTipoAlarmeMotorista.Atualizar(tipoAlarmeMotorista);

                            _logMotorista.GerarLogAlarmePassiveisConvocacao(tipoAlarmeMotorista, comando.CodigoUsuario);
                        }
                    }
                }

                // A single SaveChanges after the loop persists every update; if an earlier step
                // throws, it is never reached.
                repTipoAlarmeMotorista.SaveChanges();
            }
            catch (Exception ex)
            {
                // The exception is logged, then returned as Sucesso false with its message.
                Logger.Error(ex);
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }

            return new RespostaComando
            {
                MensagemSucesso = "Ok",
                Sucesso = true,
            };
        }

        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacaoDominio<Contexto.Motoristas.DB.ContextoMotoristas>(_contextoAtual, isolationLevel);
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

        #endregion Métodos Públicos
    }
}
