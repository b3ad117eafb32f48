using Area.Veiculos.Resource;
using Contexto.Veiculos.Entidades;
using System.Collections.Generic;
using System.Web;

namespace Area.Veiculos.Models
{
    /// <summary>
    /// Model que representa os alarmes de veículos
    /// </summary>
    public class VeiculosAlarmesModel
    {
        /// <summary>
        /// Atributo que retorna a lista de veiculos de alarme
        /// </summary>
        public List<VeiculoAlarme> Alarmes { get; set; }
    }
}
