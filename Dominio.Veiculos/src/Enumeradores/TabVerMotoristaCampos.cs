/*
 * Maps each driver field to a column name held in its Description attribute, for example Cracha to
 * CPO_CRACHA. The values count from 0 in declaration order, from Codigo to Rfid.
 */
using System.ComponentModel;

namespace Dominio.Veiculos.Enumeradores
{
    public enum TabVerMotoristaCampos
    {
        [Description("CPO_CODIGO")]
        Codigo,

        [Description("CPO_CRACHA")]
        Cracha,

        [Description("CPO_APAGADO")]
        Apagado,

        [Description("CPO_STATUS")]
        Status,

        [Description("CPO_NOME")]
        Nome,

        [Description("CPO_MINERADO")]
        Minerado,

        [Description("CPO_MATRICULA")]
        Matricula,

        [Description("CPO_RFID")]
        Rfid
    }
}
