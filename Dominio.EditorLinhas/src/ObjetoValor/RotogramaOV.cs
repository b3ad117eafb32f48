/*
 * Holds rotogram data: speeds without and with rain, string-coded flags, an optional time window,
 * and a start and end sequence.
 */
using System;

namespace Dominio.EditorLinhas.ObjetoValor
{
   public class RotogramaOV
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int VelocidadeSemChuva { get; set; }
        public int VelocidadeComChuva { get; set; }
        public string ParadaPermitida { get; set; }
        public string PossuiRestricaoHorario { get; set; }
        /// <summary>
        /// Both bounds are nullable, and nothing here ties them to each other or to
        /// PossuiRestricaoHorario.
        /// </summary>
        public TimeSpan? RestricaoDe { get; set; }
        public TimeSpan? RestricaoAte { get; set; }

        public int SequenciaInicial { get; set; }
        public int SequenciaFinal { get; set; }

        public string Apagado { get; set; }
    }
}
