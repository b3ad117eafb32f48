using System;
using System.Collections.Generic;
using InfraEstrutura.Gcm.Enumerador;
using Newtonsoft.Json;
using PushSharp.Core;

namespace InfraEstrutura.Gcm
{
    /// <summary>
    /// Envia as mensagens push (Google Cloud Messaging) aos dispositivos Android, por um único
    /// broker do processo. Quem registra um método de troca de registration id é avisado quando o
    /// GCM informa que o id de um dispositivo mudou.
    /// </summary>
    public sealed class GcmServico
    {
        #region Atributos

        private static readonly object _lock = new object();
        private static GcmServico _instance;

        private readonly PushBroker _broker;
        private readonly List<RegistrationIdsTabletChanged> _metodosTrocaRegistrationId = new List<RegistrationIdsTabletChanged>();

        #endregion

        #region Construtores

        private GcmServico()
        {
            _broker = new PushBroker();
            _broker.OnDeviceSubscriptionChanged += AoTrocarRegistrationId;
        }

        public static GcmServico Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new GcmServico();

                    return _instance;
                }
            }
        }

        #endregion

        #region Métodos

        public void SetarMetodosDeTrocaDeRegistrationId(RegistrationIdsTabletChanged metodo)
        {
            lock (_metodosTrocaRegistrationId)
            {
                if (!_metodosTrocaRegistrationId.Contains(metodo))
                    _metodosTrocaRegistrationId.Add(metodo);
            }
        }

        /// <summary>
        /// Uma notificação para todos os registration ids da mensagem; a chave da mensagem agrupa
        /// as notificações no dispositivo.
        /// </summary>
        public void NovaMensagem(IMensagemGcm mensagem)
        {
            var dados = JsonConvert.SerializeObject(new
            {
                Tipo = TipoMensagemGcm.NovaMensagem.Descricao(),
                mensagem.Guid,
                Conteudo = mensagem.GetConteudo()
            });

            _broker.QueueNotification(new GcmNotification(mensagem.registrationId, mensagem.Key, dados));
        }

        private void AoTrocarRegistrationId(object sender, string registrationIdAntigo, string registrationIdNovo, INotification notificacao)
        {
            RegistrationIdsTabletChanged[] metodos;

            lock (_metodosTrocaRegistrationId)
                metodos = _metodosTrocaRegistrationId.ToArray();

            foreach (var metodo in metodos)
                metodo(this, registrationIdAntigo, registrationIdNovo);
        }

        #endregion
    }
}
