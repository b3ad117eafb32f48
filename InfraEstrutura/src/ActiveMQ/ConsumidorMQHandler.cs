using System;
using System.Configuration;
using Apache.NMS;
using Apache.NMS.ActiveMQ;

namespace InfraEstrutura.ActiveMQ
{
    /// <summary>
    /// Assina um tópico do ActiveMQ e entrega cada mensagem dele à ação, através de MQListener. O
    /// endereço do broker vem da configuração EnderecoActiveMQ (por exemplo tcp://127.0.0.1:61613).
    /// Cada consumidor tem a sua conexão, fechada no Dispose.
    /// </summary>
    public class ConsumidorMQHandler : IDisposable
    {
        #region Atributos

        private IConnection conexao;
        private ISession sessao;
        private IMessageConsumer consumidor;

        #endregion

        #region Construtores

        /// <summary>
        /// O tópico é a descrição do membro de TipoMQ.
        /// </summary>
        public ConsumidorMQHandler(MQMessageListener acao, TipoMQ tipo)
            : this(acao, tipo.Descricao())
        {
        }

        public ConsumidorMQHandler(MQMessageListener acao, string topico)
        {
            conexao = new ConnectionFactory(ConfigurationManager.AppSettings["EnderecoActiveMQ"]).CreateConnection();
            try
            {
                conexao.ExceptionListener += Logger.Error;
                conexao.Start();
                sessao = conexao.CreateSession();
                consumidor = sessao.CreateConsumer(sessao.GetTopic(topico));
                consumidor.Listener += new MQListener(acao).Action;
            }
            catch
            {
                conexao.Close();
                throw;
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Encerra a assinatura e a conexão; uma segunda chamada não faz nada.
        /// </summary>
        public void Dispose()
        {
            consumidor?.Close();
            sessao?.Close();
            conexao?.Close();
            consumidor = null;
            sessao = null;
            conexao = null;
        }

        #endregion
    }
}
