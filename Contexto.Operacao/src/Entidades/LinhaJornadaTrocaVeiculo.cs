using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaJornadaTrocaVeiculo
    {
        public int Codigo { get; set; }
        public string Apagado { get; set; }
        public string Aplicado { get; set; }
        public int CodigoJornada { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime DataExecucao { get; set; }
        public DateTime DataHoraInicio { get; set; }
        /// <summary>
        /// Only the end time is nullable; the start and execution dates default to
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime? DataHoraFim { get; set; }
        public DateTime? DataHoraInsercao { get; set; }

        public virtual Veiculo Veiculo { get; set; }
    }
}
