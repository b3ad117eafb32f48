using System;
using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Links a vehicle to a tracking device; DataHoraRemocao stays null while the link is active.
    /// </summary>
    public class VeiculoDispositivo
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public string Descricao { get; set; }
        public DateTime? DataHoraRemocao { get; set; }
        public string Removido { get; set; }
        public int? CodigoAvl { get; set; }
        public DateTime DataHoraAtivacao { get; set; }

        public virtual Veiculo Veiculo { get; set; }
        public virtual Dispositivos Dispositivo { get; set; }
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
    }
}
