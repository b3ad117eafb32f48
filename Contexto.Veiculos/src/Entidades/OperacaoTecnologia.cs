using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Links an operation to a technology; the alarms collection hangs off this pairing.
    /// </summary>
    public class OperacaoTecnologia
    {
        public Int32 Codigo { get; set; }
        /// <summary>
        /// Nullable, so a row can exist without a loaded Operacao navigation.
        /// </summary>
        public Int32? CodigoOperacoes { get; set; }
        public Int32 CodigoTecnologia { get; set; }

        public virtual Operacoes Operacao { get; set; }

        public virtual ICollection<Alarme> Alarme { get; set; }
    }
}
