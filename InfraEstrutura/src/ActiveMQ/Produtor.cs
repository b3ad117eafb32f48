using System;
using System.Configuration;
using Apache.NMS;
using Apache.NMS.ActiveMQ;

namespace InfraEstrutura.ActiveMQ
{
    /// <summary>
    /// Publica mensagens de texto num tópico do ActiveMQ; é o par de ConsumidorMQHandler. O endereço
    /// do broker vem da configuração EnderecoActiveMQ. Cada produtor tem a sua conexão, fechada no
    /// Dispose.
    /// </summary>
    public class Produtor : IDisposable
    {
        #region Atributos

        private IConnection conexao;
        private ISession sessao;
        private IMessageProducer produtor;

        #endregion

        #region Construtores

        private Produtor(string topico)
        {
            conexao = new ConnectionFactory(ConfigurationManager.AppSettings["EnderecoActiveMQ"]).CreateConnection();
            try
            {
                conexao.ExceptionListener += Logger.Error;
                conexao.Start();
                sessao = conexao.CreateSession();
                produtor = sessao.CreateProducer(sessao.GetTopic(topico));
            }
            catch
            {
                conexao.Close();
                throw;
            }
        }

        /// <summary>
        /// O tópico é a descrição do membro de TipoMQ.
        /// </summary>
        public static Produtor CreateInstance(TipoMQ tipo)
        {
            return new Produtor(tipo.Descricao());
        }

        public static Produtor CreateInstance(string topico)
        {
            return new Produtor(topico);
        }

        #endregion

        #region Envio

        public void SendMessage(string mensagem)
        {
            produtor.Send(sessao.CreateTextMessage(mensagem));
        }

        /// <summary>
        /// Envia a mensagem com a propriedade Funcao (MensagemMQ.PropriedadeFuncao) igual à descrição
        /// do membro, que o consumidor lê com MensagemMQ.GetFuncao.
        /// </summary>
        public void SendMessageFuncao(string mensagem, Enum funcao)
        {
            var mensagemTexto = sessao.CreateTextMessage(mensagem);
            mensagemTexto.Properties.SetString(MensagemMQ.PropriedadeFuncao, funcao.Descricao());
            produtor.Send(mensagemTexto);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Fecha o produtor e a conexão; uma segunda chamada não faz nada.
        /// </summary>
        public void Dispose()
        {
            produtor?.Dispose();
            sessao?.Close();
            conexao?.Close();
            produtor = null;
            sessao = null;
            conexao = null;
        }

        #endregion
    }
}
