using System;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Joins an alarm profile with a device event; DescricaoUsuario is the text shown for the
    /// occurrence of a summons.
    /// </summary>
    [Serializable]
    public class AlarmeEvento
    {
        public int Codigo { get; set; }
        public int? CodigoAlarme { get; set; }
        public int CodigoEvento { get; set; }
        public int? Alarme { get; set; }
        public string Observacao { get; set; }
        public int? CodigoTipoUsuario { get; set; }
        public string DescricaoUsuario { get; set; }
        public string Alertar { get; set; }
        public string AtivarTelemetria { get; set; }
        public string NotificarRastGeral { get; set; }
        public string NotificarRastSetores { get; set; }
    }
}
