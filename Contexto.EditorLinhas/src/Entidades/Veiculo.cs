using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public   class Veiculo
    {
        public int Codigo { get; set; }

        public string Identificador { get; set; }

        public int CodigoTipo { get; set; }
        /// <summary>
        /// Tipo, Empresa and LinhasTabelasVeiculos are not virtual, so Entity Framework loads them
        /// only through Include or relationship fix-up.
        /// </summary>
        public TipoVeiculo Tipo { get; set; }

        public string Apagado { get; set; }

        public int CodigoEmpresa { get; set; }
        public Empresa Empresa { get; set; }

        public string Cadeirante { get; set; }

        public string Descricao { get; set; } 

        public ICollection<LinhaTabelaVeiculo> LinhasTabelasVeiculos { get; set; }

        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }

        public string Placa { get; set; }

        /// <summary>
        /// One inverse collection per weekday, matching the seven VeiculoX references of
        /// LinhaTabelaJornadaTrocaVeiculo. Adding or renaming a day means touching both classes.
        /// </summary>
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasSegunda { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasTerca { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasQuarta { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasQuinta { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasSexta { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasSabado { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasDomingo { get; set; }
        /// <summary>
        /// This collection is of a different type from the seven weekday collections above.
        /// </summary>
        public virtual ICollection<LinhaJornadaTrocaVeiculo> JornadasVeiculos { get; set; }
        public virtual ICollection<VeiculosUsuario> VeiculosUsuario { get; set; }
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
    }
}
