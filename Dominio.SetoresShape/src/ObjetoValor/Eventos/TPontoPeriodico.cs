/*
 * Defines two tracking payloads. The first is a timed position sample with integer coordinates and
 * speed. The second is a periodic point report that adds device, address, signal, meter, direction
 * and stop fields.
 */
using System;

namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public class TPosicao
    {
        public DateTime DataHora { get; set; }
        public int Lat { get; set; }
        public int Lon { get; set; }
        public int Velocidade { get; set; }
        /// <summary>
        /// Day-first, 24-hour text; the slash is replaced by the current culture's date separator.
        /// </summary>
        public string DataHoraDisplay { get { return DataHora.ToString("dd/MM/yyyy HH:mm:ss"); } }
    }

    public class TPontoPeriodico
    {
        public int CodigoAVL { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime DataHora { get; set; }
        public string Identificador { get; set; }
        public int Latitude { get; set; }
        public string Logradouro { get; set; }
        public int Longitude { get; set; }
        public string NumeroSerie { get; set; }
        public string Placa { get; set; }
        public int SinalCelular { get; set; }
        public int SinalGPS { get; set; }
        public int Velocidade { get; set; }
        public double Hodometro { get; set; }
        public int Horimetro { get; set; }
        public string Parado { get; set; }
        public int Direcao { get; set; }
        public string Tipo { get; set; }
        public string Observacao { get; set; }
        public string InserirPeriodico { get; set; }
        public int CodigoUltimoPeriodico { get; set; }
        /// <summary>
        /// Despite the name, this formats this point's own DataHora in the same day-first pattern.
        /// </summary>
        public string DataHoraUltimoPeriodico { get { return DataHora.ToString("dd/MM/yyyy HH:mm:ss"); } }
        /// <summary>
        /// True only when speed is exactly zero.
        /// </summary>
        public bool VeiculoParado { get { return Velocidade == 0; } }
    }
}
