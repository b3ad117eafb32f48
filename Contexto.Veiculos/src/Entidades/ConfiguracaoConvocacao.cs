namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Per-company rules for driver summons.
    /// </summary>
    public class ConfiguracaoConvocacao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Period used to decide whether an alarm counts as recurrent.
        /// </summary>
        public int PeriodoReincidencia { get; set; }
        public int PrazoVencimentoConvocacao { get; set; }
        public string TermoRelatorio { get; set; }

        public Empresa Empresa { get; set; }
    }
}
