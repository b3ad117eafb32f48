/*
 * Ties a configuration code to a macro tree node code, a position string and a table code, with no
 * navigation properties.
 */
namespace Contexto.Controle.Entidades
{
    public class AssistenteOpConfigMacro
    {
        public int Codigo { get; set; }
        public int CodigoCodigoConfig { get; set; }
        public int CodigoMacroArvore { get; set; }
        public string PosicaoMacro { get; set; }
        public int CodigoTabela { get; set; }
    }
}
