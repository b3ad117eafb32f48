using System;

namespace Contexto.Veiculos.Entidades
{
    [Serializable]
    public partial class Periodo
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Inicio and Fim are nullable times of day, not dates, and either may be absent.
        /// </summary>
        public TimeSpan? Inicio { get; set; }
        public TimeSpan? Fim { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoOperacoes { get; set; }

        public virtual Empresa Empresa { get; set; }
    }
}
