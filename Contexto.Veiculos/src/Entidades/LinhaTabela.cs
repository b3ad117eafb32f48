using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    [Serializable]
    public partial class LinhaTabela
    {
        public int Codigo { get; set; }
        public int? CodigoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
        public string DescricaoLinha { get; set; }
        public DateTime? DataExecucao { get; set; }
        public DateTime? Ativacao { get; set; }
        /// <summary>
        /// Viagens is float while ViagensPrevistas and ViagensRealizadas are double. Comparing them
        /// converts the float, so 0.1f does not equal 0.1.
        /// </summary>
        public float? Viagens { get; set; }
        public string TipoVeiculo { get; set; }
        public DateTime? DataHoraInicio { get; set; }
        public int? CodigoOperacao { get; set; }
        public string Carregado { get; set; }
        public string StatusRemocao { get; set; }
        public DateTime? DataHoraFimRealizado { get; set; }
        public DateTime? DataHoraFimPrevisto { get; set; }
        public int? TipoFimRealizado { get; set; }
        public string Atualizado { get; set; }
        /// <summary>
        /// DataInsercao is the only non-nullable date here; an unset value is saved as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataInsercao { get; set; }
        public double? ViagensPrevistas { get; set; }
        public double? ViagensRealizadas { get; set; }
        public string Valido { get; set; }
        public string Cancelado { get; set; }
        public string Aprovado { get; set; }
        public int? StatusIntegracao { get; set; }

        public virtual Linha Linhas { get; set; }
        /// <summary>
        /// Terminais and LinhasTerminaisOrigem are both LinhaTerminal collections. Convention
        /// cannot tell them apart, so each must be bound to its own foreign key in the mapping.
        /// </summary>
        public virtual ICollection<LinhaTerminal> Terminais { get; set; }
        public virtual ICollection<LinhaTerminal> LinhasTerminaisOrigem { get; set; }
        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }
        public virtual ICollection<LinhaCobrador> LinhasCobradores { get; set; }
        public virtual ICollection<LinhaMotorista> LinhasMotoristas { get; set; }
        public virtual ICollection<LinhaTabelaVeiculo> LinhasTabelasVeiculos { get; set; }
    }
}
