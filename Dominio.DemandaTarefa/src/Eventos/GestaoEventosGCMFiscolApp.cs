/*
 * Sends push messages to a fiscal's tablet through GcmServico and keeps session tokens current
 * when GCM reports a registration id change. A lazily created singleton registers its change
 * handler with GcmServico when it is built. The query and command data services are supplied
 * afterwards through properties. To send, it looks up the device registered for the fiscal and
 * addresses the message to that device's registration id alone.
 */
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Eventos;
using InfraEstrutura.Gcm;
using InfraEstrutura.ObjetoValor;



namespace Dominio.DemandaTarefa.Eventos
{
    public partial class GestaoEventosGCMFiscolApp
    {
        public static GestaoEventosGCMFiscolApp Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new GestaoEventosGCMFiscolApp();

                    return _instance;
                }
            }
        }

        private static GestaoEventosGCMFiscolApp _instance;
        /// <summary>
        /// Becomes true as soon as either service property is assigned. Until then,
        /// EnviarMensagemFiscolAppPorFiscal does nothing.
        /// </summary>
        private bool isInitiated = false;
        private IDemandaTarefaConsultaServicoDados _servico = null;
        private IDemandaTarefaComandoServicoDados _servicoComando = null;

        private GestaoEventosGCMFiscolApp()
        {
            /* Fiscal App */
            var gcmService = GcmServico.Instance;

            // The handler is registered once, when the singleton is built, so it can fire before
            // the services are set. changeCanonico guards against that.
            gcmService.SetarMetodosDeTrocaDeRegistrationId(new RegistrationIdsTabletChanged(changeCanonico));
        }

        public IDemandaTarefaConsultaServicoDados Servico
        {
            get { return _servico; }
            set
            {
                _servico = value;
                isInitiated = true;
            }
        }

        public IDemandaTarefaComandoServicoDados ServicoComando
        {
            get { return _servicoComando; }
            set
            {
                _servicoComando = value;
                isInitiated = true;
            }
        }

        public void AtualizarTokenPorSessao(int codigoSessao, string token, int codigoEmpresa, string codigoDispositivo)
        {
            // Wraps the four values in a command and hands it to the command service. The session
            // code picks the session whose token is replaced.
            _servicoComando.AtualizarTokenPorSessao(new AtualizarTokenSessaoComando(codigoSessao, token, codigoEmpresa, codigoDispositivo));
        }

        public void EnviarMensagemFiscolAppPorFiscal<T>(T mensagem, int codigoFiscal, string agrupamento) where T : IConteudoGcm
        { 
            if (isInitiated)
            {
                var dispositivo = _servico.CarregarRegistroDispositivoPorSessaoFiscal(codigoFiscal);
                                
                // When no device is registered for the fiscal, the message is dropped without any
                // log entry.
                if (dispositivo != null)
                {
                    GcmServico.Instance.NovaMensagem(new MensagemGcm<T>(mensagem, agrupamento, new string[] { dispositivo.RegistrationId }));    
                }
            }
        }

        /// <summary>
        /// O GCM trocou o registration id de um dispositivo: as sessões que usavam o antigo passam
        /// a usar o novo.
        /// </summary>
        private void changeCanonico(object sender, string oldSubscriptionId, string newSubscriptionId)
        {
            // A change that arrives before both services are set is logged with the old id and is
            // not applied.
            if (_servico == null || _servicoComando == null)
            {
                InfraEstrutura.Logger.Info(string.Format("Troca do registration id {0} sem os serviços de demandas e tarefas configurados.", oldSubscriptionId));
                return;
            }

            // Each session that used the old id keeps its company and device codes and receives
            // the new id as its token.
            foreach (var sessao in _servico.CarregarSessoesPorRegistrationId(oldSubscriptionId))
                AtualizarTokenPorSessao(sessao.Codigo, newSubscriptionId, sessao.CodigoEmpresa, sessao.CodigoDispositivo);
        }

        private static object _lock = new object();
    }
}
