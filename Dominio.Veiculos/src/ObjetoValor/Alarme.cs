/*
 * Mutable, behavior-free record of one vehicle alarm. It holds codes tying the alarm to its event,
 * operation, AVL and vehicle, plus its time, position and street, display text, priority levels
 * and notification flags.
 */
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    public class Alarme
    {
        public int Codigo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoAVL { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Cor { get; set; }
        public DateTime DataHora { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        /// <summary>
        /// Latitude and Longitude are ints here, while Coordenada keeps them as nullable doubles.
        /// </summary>
        public int Latitude { get; set; }
        public string Logradouro { get; set; }
        public int Longitude { get; set; }
        public string Motorista { get; set; }
        public int Nivel { get; set; }
        public int Plano { get; set; }
        public int Prioridade { get; set; }
        public bool Alerta { get; set; }
        public bool Ringar { get; set; }
        public string Script { get; set; }
        public int SinalGPS { get; set; }
        public string Veiculo { get; set; }
        /// <summary>
        /// Speed is kept as text, unlike the integer Velocidade in AvisoNovosAlarmes.
        /// </summary>
        public string Velocidade { get; set; }
        public bool NotificarRastGeral { get; set; }
        public bool NotificarRastSetores { get; set; }
        public bool NotificarRastAlarmes { get; set; }
        public int CodigoSetorCumprimento { get; set; }
        public int TipoAtraso { get; set; }
        public bool AlarmePanico { get; set; }
    }
}
