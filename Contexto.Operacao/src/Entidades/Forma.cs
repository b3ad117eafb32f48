using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Forma
    {
        public int Codigo { get; set; }
        public string Cor { get; set; }
        public int Tipo { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Coordinates here are doubles, while LinhaEnlaceItinerario stores them as nullable ints.
        /// </summary>
        public double? CentroLatitude { get; set; }
        public double? CentroLongitude { get; set; }
        public int? Raio { get; set; }
        public string Identificador { get; set; }
        public int? CodigoEmpresa { get; set; }
        public double? ReferenciaLatitude { get; set; }
        public double? ReferenciaLongitude { get; set; }
        /// <summary>
        /// Nullable, so a shape need not reference another shape.
        /// </summary>
        public int? CodigoFormaOrigem { get; set; }
        public int StatusForma { get; set; }
        public DateTime? DataFinalizacao { get; set; }
        /// <summary>
        /// Not persisted: after a load it is 0 until code sets it.
        /// </summary>
        [NotMapped]
        public int CodigoGrupoEntidade { get; set; }

        public virtual Forma FormaOrigem { get; set; }
        public virtual ICollection<FormaCoordenada> Coordenadas { get; set; }
        public virtual ICollection<LinhaForma> LinhasFormas { get; set; }
        public virtual ICollection<LinhaTerminalForma> LinhasTerminaisFormas { get; set; }
        public virtual ICollection<TabelaVerticalRepositorioForma> TabVertRepFormas { get; set; }
    }
}
