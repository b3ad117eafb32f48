/*
 * Maps each table to its short code through the Description attribute, with distinct values 1 to
 * 12. The table code is read from the attribute, not from the member name.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    using System.ComponentModel;

    public enum TabelasDemandaTarefa
    {
        [Description("TBL_USU")]
        Usuario = 1,

        [Description("TBL_MAC")]
        MacroSetor = 2,

        [Description("TBL_REG")]
        Regiao = 3,

        [Description("TBL_SET")]
        Setor = 4,

        [Description("TBL_BAI")]
        Bairro = 5,

        [Description("TBL_EQU")]
        Equipe = 6,

        [Description("TBL_TSE")]
        TipoServico = 7,

        [Description("TBL_SUB")]
        SubTipoServico = 8,

        [Description("TBL_TFI")]
        TipoFiscal = 9,

        [Description("TBL_DIS")]
        Dispositivo = 10,

        [Description("TBL_UNM")]
        UnidadeMedida = 11,

        [Description("TBL_COL")]
        Colaborador = 12,

        // Nomes com que a consulta dos relatórios chama as mesmas tabelas.
        [Description("TBL_UNM")]
        TB_MEDIDA = UnidadeMedida,

        /// <summary>
        /// TB_MEDIDA and TB_TIPOSERVICO equal UnidadeMedida and TipoServico and carry the same
        /// codes, so they select the same tables.
        /// </summary>
        [Description("TBL_TSE")]
        TB_TIPOSERVICO = TipoServico
    }
}
