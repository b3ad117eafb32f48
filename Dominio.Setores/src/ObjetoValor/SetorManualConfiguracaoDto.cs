/*
 * Flat row describing one manual sector configuration: its macro, operation and macro tree codes
 * plus description, position and status for the regional node, the sector node and the macro tree
 * node.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class SetorManualConfiguracaoDto
    {
        public int CodigoSetorManualConfiguracao { get; set; }
        public int CodigoMacro { get; set; }
        public int CodigoOperacao { get; set; }
        /// <summary>
        /// The regional and sector node codes are nullable while CodigoMacroArvore is required, so
        /// a row can lack either of those nodes.
        /// </summary>
        public int? CodigoMacroArvoreRegional { get; set; }
        public int? CodigoMacroArvoreSetor { get; set; }
        public int CodigoMacroArvore { get; set; }
        public string RegionalDescricao { get; set; }
        public string RegionalPosicao { get; set; }
        public int? RegionalStatus { get; set; }
        public string SetorDescricao { get; set; }
        public string SetorPosicao { get; set; }
        public int? SetorStatus { get; set; }
        public int? MacroArvoreStatus { get; set; }
        public string MacroArvoreTipo { get; set; }
        public string MacroArvoreValor { get; set; }
        public string MacroArvorePosicao { get; set; }
        public string MacroArvoreDescricao { get; set; }
        public int? PosicaoVetor { get; set; }
    }
}
