// Stands in for RemObjects SDK's client async result: a call running in the background. Reading its
// Message waits for the call to end and raises the call's failure, if any.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace RemObjects.SDK
{
    internal class ClientAsyncResult : IClientAsyncResult
    {
        private readonly IMessage mensagem;
        private readonly AsyncCallback retorno;
        private readonly ManualResetEvent fim = new ManualResetEvent(false);
        private readonly int linhaInicio = Thread.CurrentThread.ManagedThreadId;
        private ExceptionDispatchInfo falha;

        public ClientAsyncResult(IMessage mensagem, AsyncCallback retorno, object estado)
        {
            this.mensagem = mensagem;
            this.retorno = retorno;
            AsyncState = estado;
        }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return fim; }
        }

        public bool CompletedSynchronously { get; private set; }

        public bool IsCompleted { get; private set; }

        public IMessage Message
        {
            get
            {
                fim.WaitOne();
                if (falha != null)
                    falha.Throw();
                return mensagem;
            }
        }

        public void Concluir(Exception erro)
        {
            falha = erro == null ? null : ExceptionDispatchInfo.Capture(erro);
            CompletedSynchronously = Thread.CurrentThread.ManagedThreadId == linhaInicio;
            IsCompleted = true;
            fim.Set();
            if (retorno != null)
                retorno(this);
        }
    }
}
