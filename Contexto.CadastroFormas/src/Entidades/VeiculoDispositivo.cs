/*
 * Links a vehicle to a device from DataHoraAtivacao to an optional DataHoraRemocao, with a
 * Removido flag. It also reaches its related VeiculoDispositivoPeriodico records through a
 * collection.
 */
using System.Collections.Generic;
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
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

        public virtual Entidades.Veiculo Veiculo { get; set; }
        public virtual Dispositivos Dispositivo { get; set; }	
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }        
    }
}
