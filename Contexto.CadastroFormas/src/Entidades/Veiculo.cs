/*
 * A company vehicle with its type, plate and descriptive fields, and the rows that hang off it:
 * table links, alarms, weekday journey swaps, user links, devices and periodic tracking samples.
 */
using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public   class Veiculo
    {
        public int Codigo { get; set; }

        public string Identificador { get; set; }

        public int CodigoTipo { get; set; }
        public TipoVeiculo Tipo { get; set; }

        public string Apagado { get; set; }

        public int CodigoEmpresa { get; set; }
        public Empresa Empresa { get; set; }

        /// <summary>
        /// Cadeirante is a string rather than a boolean.
        /// </summary>
        public string Cadeirante { get; set; }

        public string Descricao { get; set; } 

        /// <summary>
        /// Unlike most collections here, this one and the type and company references are not
        /// virtual.
        /// </summary>
        public ICollection<LinhaTabelaVeiculo> LinhasTabelasVeiculos { get; set; }

        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }

        public string Placa { get; set; }

        /// <summary>
        /// One collection per weekday, Monday to Sunday, all of type
        /// LinhaTabelaJornadaTrocaVeiculo, so code that walks every day must visit all seven.
        /// </summary>
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasSegunda { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasTerca { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasQuarta { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasQuinta { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasSexta { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasSabado { get; set; }
        public virtual ICollection<LinhaTabelaJornadaTrocaVeiculo> VeiculosJornadasDomingo { get; set; }
        /// <summary>
        /// A separate collection of LinhaJornadaTrocaVeiculo, a different type from the weekday
        /// lists above.
        /// </summary>
        public virtual ICollection<LinhaJornadaTrocaVeiculo> JornadasVeiculos { get; set; }
        public virtual ICollection<VeiculosUsuario> VeiculosUsuario { get; set; }
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
        
    }
}
