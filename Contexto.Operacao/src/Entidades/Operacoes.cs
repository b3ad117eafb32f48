using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Operacoes
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public string BusAberturaPortaRfid { get; set; }
        /// <summary>
        /// Both offsets are nullable. The summer start and end are non-nullable DateTime and read
        /// DateTime.MinValue when unset.
        /// </summary>
        public int? FusoHorarioVerao { get; set; }
        public int? FusoHorarioOficial { get; set; }
        public DateTime HoraInicioVerao { get; set; }
        public DateTime HoraFimVerao { get; set; }
        public string Cor { get; set; }

        public virtual ICollection<OperacaoTecnologia> OperacoesTecnologias { get; set; }
        public virtual ICollection<LinhaTerminal> LinhasTerminais { get; set; }
    }
}
