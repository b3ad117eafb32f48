/*
 * Change-log entry that records a user code, an assistant configuration code, a timestamp and the
 * change as free text.
 */
using System;

namespace Contexto.Controle.Entidades
{
    public class AssistenteOpConfigHistorico
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoOpAssistConfig { get; set; }
        public DateTime Data { get; set; }
        public string Alteracao { get; set; }
    }
}
