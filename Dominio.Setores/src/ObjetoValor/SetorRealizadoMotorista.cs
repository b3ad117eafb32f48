/*
 * Extends a completed sector with the driver name, its collection sectors, an optional operation
 * code and trip colours.
 */
using System.Collections.Generic;
using Contexto.Setores.Entidades;
using Contexto.Setores.Objetos;
using Contexto.Setores.Tipos;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorRealizadoMotorista : SetorRealizado
    {
        public string Motorista { get; set; }
        public virtual ICollection<ColetaSetores> ListaSetoresColeta { get; set; }
        public int? CodigoOperacao { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<CorViagem> CoresViagem { get; set; } = new List<CorViagem>();
    }
}
