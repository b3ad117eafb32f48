using System.ComponentModel;

namespace Dominio.EditorRotas.Enumeradores
{
    /// <summary>
    /// Each Description holds a one-letter code, T, S or I. SemRota is 0 and has no code.
    /// </summary>
    public enum EstadoRota
    {
        [Description("T")]
        Trechos = 1,
        [Description("S")]
        Segmento = 2,
        [Description("I")]
        Inconformidades = 3,
        // A etapa dos horários é a do segmento.
        [Description("S")]
        Horarios = Segmento,
        SemRota = 0
    }
}
