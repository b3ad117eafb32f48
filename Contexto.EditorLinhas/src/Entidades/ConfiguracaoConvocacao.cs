namespace Contexto.EditorLinhas.Entidades
{
    /// <summary>
    /// Holds the summons settings for a company. Empresa is not virtual, so it is only filled when
    /// loaded explicitly.
    /// </summary>
    public class ConfiguracaoConvocacao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int PeriodoReincidencia { get; set; }
        public int PrazoVencimentoConvocacao { get; set; }
        public string TermoRelatorio { get; set; }

        public Empresa Empresa { get; set; }
    }
}
