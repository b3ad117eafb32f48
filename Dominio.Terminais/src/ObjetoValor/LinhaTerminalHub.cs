/*
 * Carries line and terminal identifiers and descriptions with their entity group code.
 */
using Contexto.Terminais.Hubs;

namespace Dominio.Terminais.ObjetoValor
{
    public class LinhaTerminalHub
    {
        public string IndetificadorLinha { get; set; }
        public string IdentificadorTerminal { get; set; }
        public string DescricaoLinha { get; set; }
        public string DescricaoTerminal { get; set; }
        public int CodigoGrupoEntidade { get; set; }
    }
}
