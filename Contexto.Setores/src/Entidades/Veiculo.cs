using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Veículo da frota (VEICULOS).
    /// </summary>
    [Serializable]
    public class Veiculo
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Identificador { get; set; }
        public string Apagado { get; set; }
        public int CodigoTipo { get; set; }
        public string Placa { get; set; }
        public string Descricao { get; set; }

        public virtual TipoVeiculo Tipo { get; set; }
        public virtual ICollection<SetorManual> SetoresManuais { get; set; }
        public virtual ICollection<SetorRealizado> SetorRealizado { get; set; }
        /// <summary>
        /// Inverse side of VeiculoDispositivo.Veiculo, keyed by CodigoVeiculo in
        /// VeiculoDispositivoMap; renaming this property means changing that WithMany too.
        /// </summary>
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
    }
}
