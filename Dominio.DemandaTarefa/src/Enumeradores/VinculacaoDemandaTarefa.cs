/*
 * Maps each link between two tables to its short code through Description. The values are sparse
 * and not declared in numeric order, so they cannot be walked as a range.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    using System.ComponentModel;

    public enum VinculacaoDemandaTarefa
    {
        [Description("VIN_MAR")]
        MacroSetor_Regiao = 1,

        [Description("VIN_RES")]
        Regiao_Setor = 2,

        [Description("VIN_SEB")]
        Setor_Bairro = 3,

        [Description("VIN_TIS")]
        TipoServico_SubTIpoServico = 5,
        
        [Description("VIN_BAE")]
        Bairro_Equipe = 15,
        
        [Description("VIN_EQU")]
        Equipe_Fiscal = 21,
        
        /// <summary>
        /// Declared after Equipe_Fiscal (21), though its value is lower.
        /// </summary>
        [Description("VIN_USB")]
        Fiscal_Bairro = 19,
        
        [Description("VIN_REF")]
        Fiscal_Regiao = 23,

        [Description("VIN_UMT")]
        Medida_TipoServico = 24,
    }
}
