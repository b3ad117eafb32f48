using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Speed limits for a line, split into dry and rain values. Restricao* and Vigencia* are
    /// optional windows. SequenciaInicial and SequenciaFinal are plain integers with no enforced
    /// order.
    /// </summary>
    public class Rotograma
    {
        public int Codigo { get; set; }

        public int CodigoLinha { get; set; }

        public string Descricao { get; set; }

        public int VelocidadeSemChuva { get; set; }

        public int VelocidadeComChuva { get; set; }

        public string ParadaPermitida { get; set; }

        public string PossuiRestricaoHorario { get; set; }

        public DateTime? RestricaoDe { get; set; }

        public DateTime? RestricaoAte { get; set; }

        public string Apagado { get; set; }

        public DateTime? VigenciaDe { get; set; }

        public DateTime? VigenciaAte { get; set; }
        /// <summary>
        /// CodigoRotogramaOrigem is a nullable code with no navigation property.
        /// </summary>
        public int? CodigoRotogramaOrigem { get; set; }

        public virtual Linha Linha { get; set; }

        public virtual ICollection<LinhaEnlaceItinerario> LinhaEnlacesItinerarios { get; set; }
        
        public virtual ICollection<EnlaceDesvioPonto> PontosDesvios { get; set; }

        public int SequenciaInicial { get; set; }

        public int SequenciaFinal { get; set; }

    }
}
