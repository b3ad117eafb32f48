/*
 * Query result carrying a list of T alongside the inherited success flag and message.
 */
using System.Collections.Generic;

namespace InfraEstrutura
{
    public class RespostaConsultaLista<T> : RespostaConsulta
        where T : class, new()
    {
        public RespostaConsultaLista()
        {
        }

        public List<T> Data { get; set; }

        /// <summary>
        /// Marks success whatever the list holds, so a null or empty list still counts as a
        /// success.
        /// </summary>
        public RespostaConsultaLista(List<T> data) : base(true)
        {
            this.Data = data;
        }

        public RespostaConsultaLista(bool sucesso, List<T> data) : base(sucesso)
        {
            this.Data = data;
        }

        public RespostaConsultaLista(bool sucesso, List<T> data, string mensagem) : base(sucesso, mensagem)
        {
            this.Data = data;
        }
    }
}
