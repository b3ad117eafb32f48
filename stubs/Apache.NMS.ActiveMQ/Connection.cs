// Stands in for Apache.NMS.ActiveMQ's Connection: one connection to the ActiveMQ broker, spoken
// over the broker's STOMP connector (STOMP 1.1) instead of OpenWire. A reader thread takes the
// broker's frames: MESSAGE frames go to the consumer named by their subscription, RECEIPT and
// ERROR frames answer the frame that asked for a receipt.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Apache.NMS.ActiveMQ
{
    public class Connection : IConnection
    {
        #region Atributos

        private static readonly TimeSpan Espera = TimeSpan.FromSeconds(10);

        private readonly TcpClient cliente;
        private readonly NetworkStream rede;
        private readonly Stream leitura;
        private readonly Thread leitor;
        private readonly object travaEscrita = new object();
        private readonly ConcurrentDictionary<string, MessageConsumer> consumidores = new ConcurrentDictionary<string, MessageConsumer>();
        private readonly ConcurrentDictionary<string, TaskCompletionSource<QuadroStomp>> recibos = new ConcurrentDictionary<string, TaskCompletionSource<QuadroStomp>>();
        private int ultimoId;
        private volatile bool fechando;

        internal bool Iniciada { get; private set; }

        #endregion

        public event ExceptionListener ExceptionListener;

        internal Connection(string host, int porta)
        {
            cliente = new TcpClient();
            try
            {
                cliente.Connect(host, porta);
                rede = cliente.GetStream();
                leitura = new BufferedStream(rede);

                var conectar = new QuadroStomp("CONNECT");
                conectar["accept-version"] = "1.1";
                conectar["host"] = host;
                conectar["heart-beat"] = "0,0";
                Enviar(conectar);

                rede.ReadTimeout = (int)Espera.TotalMilliseconds;
                var resposta = QuadroStomp.Ler(leitura);
                rede.ReadTimeout = Timeout.Infinite;
                if (resposta == null || resposta.Comando != "CONNECTED")
                    throw new IOException("O broker " + host + ":" + porta + " recusou a conexão STOMP: " + (resposta == null ? "conexão encerrada" : resposta["message"]));
            }
            catch
            {
                cliente.Close();
                throw;
            }

            leitor = new Thread(Ler) { IsBackground = true, Name = "STOMP " + host + ":" + porta };
            leitor.Start();
        }

        #region IConnection

        /// <summary>
        /// Messages that arrived before Start wait in their consumer and are handed on now.
        /// </summary>
        public void Start()
        {
            Iniciada = true;
            foreach (var consumidor in consumidores.Values)
                consumidor.Entregar();
        }

        public ISession CreateSession()
        {
            return new Session(this);
        }

        /// <summary>
        /// Says goodbye to the broker (DISCONNECT, waiting for its receipt) while the connection
        /// still works, then closes the socket. A second call does nothing.
        /// </summary>
        public void Close()
        {
            if (fechando)
                return;
            var ativa = leitor.IsAlive;
            fechando = true;
            try
            {
                if (ativa)
                    EnviarComRecibo(new QuadroStomp("DISCONNECT"));
            }
            finally
            {
                cliente.Close();
            }
        }

        public void Dispose()
        {
            Close();
        }

        #endregion

        #region Uso interno

        internal string NovoId()
        {
            return Interlocked.Increment(ref ultimoId).ToString();
        }

        internal void Registrar(MessageConsumer consumidor)
        {
            consumidores[consumidor.Id] = consumidor;
        }

        internal void Remover(MessageConsumer consumidor)
        {
            consumidores.TryRemove(consumidor.Id, out _);
        }

        internal bool Ativa => !fechando && leitor.IsAlive;

        internal void Enviar(QuadroStomp quadro)
        {
            var bytes = quadro.ParaBytes();
            lock (travaEscrita)
            {
                rede.Write(bytes, 0, bytes.Length);
                rede.Flush();
            }
        }

        /// <summary>
        /// Sends the frame asking for a receipt and waits for it; an ERROR frame for it, a lost
        /// connection or no answer within the wait throws.
        /// </summary>
        internal void EnviarComRecibo(QuadroStomp quadro)
        {
            var id = NovoId();
            var recibo = new TaskCompletionSource<QuadroStomp>();
            recibos[id] = recibo;
            quadro["receipt"] = id;
            try
            {
                Enviar(quadro);
                if (!((IAsyncResult)recibo.Task).AsyncWaitHandle.WaitOne(Espera))
                    throw new TimeoutException("O broker não confirmou o quadro " + quadro.Comando + " em " + Espera.TotalSeconds + " s.");
                recibo.Task.GetAwaiter().GetResult();
            }
            finally
            {
                recibos.TryRemove(id, out _);
            }
        }

        /// <summary>
        /// Hands a failure to the ExceptionListener, or to the trace when nobody listens.
        /// </summary>
        internal void Relatar(Exception erro)
        {
            var ouvinte = ExceptionListener;
            if (ouvinte != null)
                ouvinte(erro);
            else
                Trace.TraceError("Apache.NMS.ActiveMQ: " + erro);
        }

        #endregion

        #region Leitura

        private void Ler()
        {
            try
            {
                QuadroStomp quadro;
                while ((quadro = QuadroStomp.Ler(leitura)) != null)
                    Tratar(quadro);
                if (!fechando)
                    Falhar(new IOException("O broker encerrou a conexão STOMP."));
            }
            catch (Exception erro)
            {
                // Once Close has begun, a read failing on the closed socket is the expected end.
                if (!fechando)
                    Falhar(erro);
            }
        }

        private void Tratar(QuadroStomp quadro)
        {
            switch (quadro.Comando)
            {
                case "MESSAGE":
                    if (consumidores.TryGetValue(quadro["subscription"] ?? string.Empty, out var consumidor))
                        consumidor.Receber(new TextMessage(quadro));
                    break;
                case "RECEIPT":
                    if (recibos.TryGetValue(quadro["receipt-id"] ?? string.Empty, out var recibo))
                        recibo.TrySetResult(quadro);
                    break;
                case "ERROR":
                    var erro = new IOException("Erro do broker: " + quadro["message"] + " " + System.Text.Encoding.UTF8.GetString(quadro.Corpo));
                    if (recibos.TryGetValue(quadro["receipt-id"] ?? string.Empty, out var pedido))
                        pedido.TrySetException(erro);
                    else
                        Relatar(erro);
                    break;
            }
        }

        private void Falhar(Exception erro)
        {
            foreach (var recibo in recibos.Values)
                recibo.TrySetException(erro);
            Relatar(erro);
        }

        #endregion
    }
}
