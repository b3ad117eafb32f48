using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    public class Rotograma
    {
        public int Codigo { get; set; }

        public int CodigoLinha { get; set; }

        public string Descricao { get; set; }

        public int VelocidadeSemChuva { get; set; }

        public int VelocidadeComChuva { get; set; }

        public string ParadaPermitida { get; set; }

        public string PossuiRestricaoHorario { get; set; }

        /// <summary>
        /// Both the restriction and validity windows are nullable and never checked against each
        /// other. PossuiRestricaoHorario is a separate string, not derived from RestricaoDe or
        /// RestricaoAte.
        /// </summary>
        public DateTime? RestricaoDe { get; set; }

        public DateTime? RestricaoAte { get; set; }

        public string Apagado { get; set; }

        public DateTime? VigenciaDe { get; set; }

        public DateTime? VigenciaAte { get; set; }
        /// <summary>
        /// Plain nullable code; no navigation property follows it.
        /// </summary>
        public int? CodigoRotogramaOrigem { get; set; }

        public virtual Linha Linha { get; set; }

        public virtual ICollection<LinhaEnlaceItinerario> LinhaEnlacesItinerarios { get; set; }
        
        public virtual ICollection<EnlaceDesvioPonto> PontosDesvios { get; set; }

        /// <summary>
        /// Nothing here requires SequenciaInicial to be less than or equal to SequenciaFinal.
        /// </summary>
        public int SequenciaInicial { get; set; }

        public int SequenciaFinal { get; set; }
    }
}
