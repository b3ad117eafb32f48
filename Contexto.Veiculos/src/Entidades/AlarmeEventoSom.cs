using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Sound played for an alarm event, read from VIEW_ALARMES_EVENTOS_SOM.
    /// </summary>
    [Serializable]
    public class AlarmeEventoSom
    {
        public int Codigo { get; set; }
        public string Som { get; set; }
    }
}
