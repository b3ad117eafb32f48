/*
 * Serializable vehicle entity for a company. It holds an identifier, a plate and text flags, its
 * TipoVeiculo both as a code and as a reference, and collections for users, devices and periodic
 * positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class Veiculo
    {
        public Int32 Codigo { get; set; }
        public string Identificador { get; set; }
        public Int32 CodigoTipo { get; set; }
        /// <summary>
        /// Tipo is a plain property while the three collections below are virtual, so only the
        /// collections can be overridden by a runtime proxy.
        /// </summary>
        public TipoVeiculo Tipo { get; set; }
        public string Apagado { get; set; }
        public Int32 CodigoEmpresa { get; set; }
        public string Cadeirante { get; set; }
        public string Manutencao { get; set; }
        public string Descricao { get; set; }
        public string Placa { get; set; }
        public string Reserva { get; set; }
        public string DVR { get; set; }

        public virtual ICollection<VeiculosUsuario> VeiculosUsuario { get; set; }
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
    }
}
