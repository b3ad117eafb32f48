/*
 * Names a producer function; its Description repeats the member name.
 */
using System.ComponentModel;

namespace Dominio.SetoresShape.Enumeradores
{
    public enum FuncaoProdutor
    {
        [Description("ComandosTempoReal")]
        ComandosTempoReal
    }
}
