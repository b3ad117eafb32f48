/*
 * Wraps a LinhaTerminal entity, passing its code and description through. It builds a FormaModel
 * from the terminal's shape link on the first read that finds one and caches it for later reads.
 */
using Contexto.Operacao.Entidades;
using System.Linq;

namespace Area.Operacao.Models
{
    public class TerminalModel
    {
        private LinhaTerminal _linhaTerminal;
        private FormaModel _forma;
        public TerminalModel(LinhaTerminal linhaTerminal)
        {
            _linhaTerminal = linhaTerminal;
        }

        /// <summary>
        /// Codigo do Terminal
        /// </summary>
        public int Codigo
        {
            get { return _linhaTerminal.Codigo; }
        }

        /// <summary>
        /// Descricao do terminal
        /// </summary>
        public string Descricao
        {
            get { return _linhaTerminal.DescricaoTerminal; }
        }

        /// <summary>
        /// A forma associada ao terminal
        /// </summary>
        public FormaModel Forma
        {
            get
            {
                // Stays null while the link collection is null or empty, and is checked again on
                // each read until a link appears. SingleOrDefault throws if more than one link
                // exists, so a terminal may carry at most one shape.
                if (_forma == null && _linhaTerminal.LinhasTerminaisFormas != null && _linhaTerminal.LinhasTerminaisFormas.Any())
                    _forma = new FormaModel(_linhaTerminal.LinhasTerminaisFormas.SingleOrDefault());

                return _forma;
            }
        }
    }
}
