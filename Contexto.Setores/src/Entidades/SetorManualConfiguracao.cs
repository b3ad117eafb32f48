namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Maps an operation and a machine to their hierarchy nodes; each node is optional.
    /// </summary>
    public class SetorManualConfiguracao
    {
        public int Codigo { get; set; }

        /// <summary>
        /// Código da operação
        /// </summary>
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Código da máquina
        /// </summary>
        public int CodigoMacro { get; set; }

        /// <summary>
        /// Código da hierarquia de setor da máquina
        /// </summary>
        public int? MacroArvoreSetor { get; set; }

        /// <summary>
        /// Código da hierarquia de regional da máquina
        /// </summary>
        public int? MacroArvoreRegional { get; set; }

        /// <summary>
        /// Código da hierarquia de serviços da máquina
        /// </summary>
        public int? MacroArvoreServico { get; set; }      
    }
}
