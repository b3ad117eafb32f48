using System;

namespace InfraEstrutura.ElmahLog
{
    /// <summary>
    /// Informação geral gravada no Elmah como um erro, para aparecer na mesma lista.
    /// </summary>
    public class InfoGeralException : Exception
    {
        public InfoGeralException(string informacao) : base(informacao)
        {
        }
    }
}
