/*
 * Query result carrying one object of T on top of the inherited flag and message.
 */
namespace InfraEstrutura
{
    public class RespostaConsulta<T> : RespostaConsulta
        where T : class, new()
    {
        public RespostaConsulta()
        {
        }

        public T Data { get; set; }

        /// <summary>
        /// Always marks success and leaves Mensagem null.
        /// </summary>
        public RespostaConsulta(T data) : base(true)
        {
            this.Data = data;
        }

        public RespostaConsulta(bool sucesso, T data, string mensagem) : base(sucesso, mensagem)
        {
            this.Data = data;
        }
    }
}
