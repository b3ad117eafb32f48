/*
 * Holds a device record with its serial number, its type code and string flags for deletion,
 * ignition status and connection. The class is marked for runtime serialization.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class Dispositivos
    {
        public int Codigo { get; set; }
        public string NumeroSerie { get; set; }
        public string Apagado { get; set; }
        public string StatusIgnicao { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public string Conectado { get; set; }
    }
}
