/*
 * Serializable log entry holding an alarm code, a user code and a non-nullable notification
 * timestamp.
 */
using System;
namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class LogarNotificacaoAlarme
    {
        public int Codigo { get; set; }
        public int CodigoAlarme { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataLogNotificacao { get; set; }
    }   
}
