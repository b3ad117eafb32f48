/*
 * Each member's Description holds a CPO_ name string. Members take implicit values 0 through 7 in
 * declared order, so inserting or reordering members changes the numbers.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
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
