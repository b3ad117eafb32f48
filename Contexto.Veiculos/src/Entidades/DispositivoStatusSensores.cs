using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Sensor status snapshot for one device.
    /// </summary>
    [Serializable]
    public class DispositivoStatusSensores
    {
        public int Codigo { get; set; }
        public int CodigoDispositivo { get; set; }
        public string StatusSensor1 { get; set; }
        public string StatusSensor2 { get; set; }
        public string StatusSensor3 { get; set; }
        public string StatusSensorMovimento { get; set; }

        /// <summary>
        /// Not virtual, so it is never lazy-loaded and stays null unless included or assigned.
        /// </summary>
        public Dispositivos Dispositivo { get; set; }
    }
}
