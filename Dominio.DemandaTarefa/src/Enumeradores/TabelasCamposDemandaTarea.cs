/*
 * Short column codes for four fields, held in each member's Description attribute, with values
 * running 1 to 4.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    using System.ComponentModel;

    public enum TabelasCamposDemandaTarea
    {
        [Description("COD_DIS")]
        CodigoDispositivo = 1,

        [Description("REG_GLE")]
        RegistroGoogle = 2,

        [Description("MAT_COL")]
        MatriculaColaborador = 3,

        [Description("DES_COL")]
        NomeColaborador = 4
    }
}
