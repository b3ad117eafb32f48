using System;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Per-company rules for driver summons.
    /// </summary>
    [Serializable]
    public class ConfiguracaoConvocacao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int PeriodoReincidencia { get; set; }
        /// <summary>
        /// No unit is shown for either count; the code that reads them decides how they are
        /// measured.
        /// </summary>
        public int PrazoVencimentoConvocacao { get; set; }
        public string TermoRelatorio { get; set; }
        public string TermoConvocacao { get; set; }

        /// <summary>
        /// Virtual so Entity Framework proxies can load the related company on first access.
        /// </summary>
        public virtual Empresa Empresa { get; set; }
    }
}
