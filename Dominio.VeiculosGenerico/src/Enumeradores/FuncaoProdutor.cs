/*
 * Has a single member, which is implicitly 0. Its Description text repeats the member name.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum FuncaoProdutor
    {
        [System.ComponentModel.Description("ComandosTempoReal")]
        ComandosTempoReal
    }
}
