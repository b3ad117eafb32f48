/*
 * Relates a line to its terminal, origin terminal and destination terminal, all as strings.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class TerminaisLinha
    {
        public string TERMINAL { get; set; }
        public string LINHA { get; set; }
        public string TERMINALORIGEM { get; set; }
        public string TERMINALDESTINO { get; set; }
    }
}
