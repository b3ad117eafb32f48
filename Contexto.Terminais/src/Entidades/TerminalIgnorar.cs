/*
 * Per-company record of a terminal group code to ignore.
 */
namespace Contexto.Terminais.Entidades
{
    public class TerminalIgnorar
    {        
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoGrupoTerminal { get; set; }
    }
}
