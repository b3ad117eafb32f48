using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Tracked vehicle of a company, with its required type and its device links over time.
    /// </summary>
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
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
    }
}
