// Stands in for RemObjects SDK's SuperTcpClientChannel. The bus server's own TCP protocol cannot be
// had, so this channel carries each finalized message as one HTTP POST to http://Hostname:Port/ and
// puts the response body back into the message. Setting Active asks the server whether it answers and
// then raises OnConnected; a request that gets no answer at all raises OnException (whose handler may
// ask to send it again), is tried once more when AutoReconnect is on, and otherwise ends the
// connection (OnDisconnected). Events are raised on a pool thread, never inside the caller's call.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace RemObjects.SDK
{
    public class SuperTcpClientChannel : IClientChannel, IDisposable
    {
        #region Atributos

        private volatile bool ativo;

        #endregion

        #region Construtor

        public SuperTcpClientChannel()
        {
            Hostname = "127.0.0.1";
            Port = 8095;
            RequestTimeout = 60000;
            AutoReconnect = true;
        }

        #endregion

        #region Propriedades

        public string Hostname { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Milliseconds a request may take, sending and answer included.
        /// </summary>
        public int RequestTimeout { get; set; }

        public bool AutoReconnect { get; set; }

        public bool Active
        {
            get { return ativo; }
            set
            {
                if (value == ativo)
                    return;
                if (value)
                {
                    Conectar();
                    ativo = true;
                    Avisar(OnConnected);
                }
                else
                {
                    ativo = false;
                    Avisar(OnDisconnected);
                }
            }
        }

        private Uri Endereco
        {
            get { return new UriBuilder(Uri.UriSchemeHttp, Hostname, Port, "/").Uri; }
        }

        #endregion

        #region Eventos

        public event EventHandler OnConnected;

        public event EventHandler OnDisconnected;

        public event EventHandler<RequestExceptionEventArgs> OnException;

        #endregion

        #region Envio

        public void Dispatch(IMessage aMessage)
        {
            var mensagem = (Message)aMessage;
            var chamada = mensagem.InterfaceName + "." + mensagem.MessageName;
            var reconectou = false;
            while (true)
            {
                try
                {
                    using (var resposta = new MemoryStream(Enviar(mensagem.Conteudo)))
                        mensagem.ReadFromStream(resposta);
                    break;
                }
                catch (WebException ex)
                {
                    var argumentos = new RequestExceptionEventArgs(ex);
                    OnException?.Invoke(this, argumentos);
                    if (argumentos.Retry)
                        continue;
                    if (ex.Response != null)
                        throw;
                    if (AutoReconnect && !reconectou)
                    {
                        reconectou = true;
                        continue;
                    }
                    Active = false;
                    throw;
                }
            }
            if (mensagem.ErrorMessage != null)
                throw new InvalidOperationException(chamada + ": " + mensagem.ErrorMessage);
        }

        public IClientAsyncResult AsyncDispatch(IMessage aMessage, AsyncCallback aCallback, object aUserData)
        {
            var resultado = new ClientAsyncResult(aMessage, aCallback, aUserData);
            ThreadPool.QueueUserWorkItem(estado =>
            {
                Exception erro = null;
                try
                {
                    Dispatch(aMessage);
                }
                catch (Exception ex)
                {
                    erro = ex;
                }
                resultado.Concluir(erro);
            });
            return resultado;
        }

        private byte[] Enviar(byte[] pedido)
        {
            var requisicao = (HttpWebRequest)WebRequest.Create(Endereco);
            requisicao.Method = "POST";
            requisicao.ContentType = "application/octet-stream";
            requisicao.Proxy = null;
            requisicao.Timeout = RequestTimeout;
            requisicao.ReadWriteTimeout = RequestTimeout;
            requisicao.ContentLength = pedido.Length;
            using (var corpo = requisicao.GetRequestStream())
                corpo.Write(pedido, 0, pedido.Length);
            using (var resposta = (HttpWebResponse)requisicao.GetResponse())
            using (var corpo = resposta.GetResponseStream())
            using (var dados = new MemoryStream())
            {
                corpo.CopyTo(dados);
                return dados.ToArray();
            }
        }

        /// <summary>
        /// Asks the server's address for its state; a refused or failed answer throws, as a refused
        /// connection would.
        /// </summary>
        private void Conectar()
        {
            var requisicao = (HttpWebRequest)WebRequest.Create(Endereco);
            requisicao.Method = "GET";
            requisicao.Proxy = null;
            requisicao.Timeout = RequestTimeout;
            using (var resposta = (HttpWebResponse)requisicao.GetResponse())
                Trace.TraceInformation("{0}: {1}", Endereco, resposta.StatusDescription);
        }

        private void Avisar(EventHandler evento)
        {
            if (evento == null)
                return;
            ThreadPool.QueueUserWorkItem(estado =>
            {
                try
                {
                    evento(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    var argumentos = new RequestExceptionEventArgs(ex);
                    if (OnException != null)
                        OnException(this, argumentos);
                    else
                        Trace.TraceError(ex.ToString());
                }
            });
        }

        #endregion

        public void Dispose()
        {
            OnConnected = null;
            OnDisconnected = null;
            OnException = null;
            ativo = false;
        }
    }
}
