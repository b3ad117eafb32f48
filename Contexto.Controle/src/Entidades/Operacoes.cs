/*
 * Serializable operation record for a company. It holds a description, a color,
 * BusAberturaPortaRfid, two optional integer time-zone fields, and HoraInicioVerao and
 * HoraFimVerao, which are non-nullable DateTime values.
 */
using System;

namespace Contexto.Controle.Entidades
{
    [Serializable]
    public class Operacoes
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string BusAberturaPortaRfid { get; set; }
        public int? FusoHorarioVerao { get; set; }
        public int? FusoHorarioOficial { get; set; }
        public DateTime HoraInicioVerao { get; set; }
        public DateTime HoraFimVerao { get; set; }
        public string Cor { get; set; }
    }
}
