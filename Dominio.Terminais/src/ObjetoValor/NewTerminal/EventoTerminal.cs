/*
 * Data-only event linking an FcvCode and a connection code to terminal and line identifiers.
 */
using InfraEstrutura;
using Newtonsoft.Json;

namespace Dominio.Terminais.ObjetoValor.NewTerminal
{
    public class EventoTerminal
    {
        public int FcvCode { get; set; }
        public string TerminalIdentifier { get; set; }
        public string LineIdentifier { get; set; }
        public int ConnectionCode { get; set; }
    }
}
