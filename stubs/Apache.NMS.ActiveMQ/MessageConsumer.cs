// Stands in for Apache.NMS.ActiveMQ's MessageConsumer: a STOMP subscription to one destination.
// Its messages go, one at a time and in arrival order, to Listener once the connection is started;
// until then, or while nobody listens, they wait here.
using System;
using System.Collections.Generic;

namespace Apache.NMS.ActiveMQ
{
    public class MessageConsumer : IMessageConsumer
    {
        #region Atributos

        private readonly Connection conexao;
        private readonly Queue<IMessage> pendentes = new Queue<IMessage>();
        private readonly object trava = new object();
        private MessageListener ouvinte;
        private bool entregando;
        private bool fechado;

        internal string Id { get; }

        #endregion

        internal MessageConsumer(Connection conexao, string destino)
        {
            this.conexao = conexao;
            Id = conexao.NovoId();
            conexao.Registrar(this);

            var assinar = new QuadroStomp("SUBSCRIBE");
            assinar["id"] = Id;
            assinar["destination"] = destino;
            assinar["ack"] = "auto";
            try
            {
                conexao.EnviarComRecibo(assinar);
            }
            catch
            {
                conexao.Remover(this);
                throw;
            }
        }

        public event MessageListener Listener
        {
            add
            {
                lock (trava)
                    ouvinte += value;
                Entregar();
            }
            remove
            {
                lock (trava)
                    ouvinte -= value;
            }
        }

        internal void Receber(IMessage mensagem)
        {
            lock (trava)
                pendentes.Enqueue(mensagem);
            Entregar();
        }

        /// <summary>
        /// Only one thread hands messages on at a time; a failure of the listener goes to the
        /// connection's ExceptionListener and the next message is still delivered.
        /// </summary>
        internal void Entregar()
        {
            lock (trava)
            {
                if (entregando)
                    return;
                entregando = true;
            }
            var concluido = false;
            try
            {
                while (true)
                {
                    IMessage mensagem;
                    MessageListener destino;
                    lock (trava)
                    {
                        if (fechado || ouvinte == null || !conexao.Iniciada || pendentes.Count == 0)
                        {
                            entregando = false;
                            concluido = true;
                            return;
                        }
                        mensagem = pendentes.Dequeue();
                        destino = ouvinte;
                    }
                    try
                    {
                        destino(mensagem);
                    }
                    catch (Exception erro)
                    {
                        conexao.Relatar(erro);
                    }
                }
            }
            finally
            {
                if (!concluido)
                    lock (trava)
                        entregando = false;
            }
        }

        /// <summary>
        /// Ends the subscription (UNSUBSCRIBE) while the connection still works; a second call does
        /// nothing.
        /// </summary>
        public void Close()
        {
            lock (trava)
            {
                if (fechado)
                    return;
                fechado = true;
                pendentes.Clear();
            }
            conexao.Remover(this);
            if (conexao.Ativa)
            {
                var cancelar = new QuadroStomp("UNSUBSCRIBE");
                cancelar["id"] = Id;
                conexao.EnviarComRecibo(cancelar);
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
