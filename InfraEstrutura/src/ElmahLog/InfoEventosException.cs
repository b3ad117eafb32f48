using System;

namespace InfraEstrutura.ElmahLog
{
    /// <summary>
    /// Informação de eventos gravada no Elmah como um erro, para aparecer na mesma lista.
    /// </summary>
    public class InfoEventosException : Exception
    {
        public InfoEventosException(string informacao) : base(informacao)
        {
        }
    }
}
