/*
 * One log entry for an authenticator user: timestamp, IP, host, free text and the
 * OperacaoUsuarioLog kind.
 */
using System;

using Contexto.Comum.Enumeradores;

namespace Contexto.Comum.Entidades
{
    public class UsuarioAutenticadorLog
    {
        public Int32 Codigo { get; set; }
        public DateTime Datahora { get; set; }
        public Int32 CodigoUsuarioAutenticador { get; set; }
        public UsuarioAutenticador UsuarioAutenticador { get; set; }
        public String IP { get; set; }
        public String Host { get; set; }
        public String Conteudo { get; set; }
        public OperacaoUsuarioLog OperacaoUsuarioLog { get; set; }
    }
}
