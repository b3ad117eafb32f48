namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta de exportação do histórico do veículo.
    /// </summary>
    public class FerramentaExportacao
    {
        public string Template { get { return "template-exportacao"; } }

        public string ViewModelKnockout { get { return "FerramentaExportacao"; } }

        /// <summary>
        /// This is a literal id rather than an IdentificadoresFerramentas description, so it does
        /// not follow changes to that enum.
        /// </summary>
        public string FerramentaId { get { return "FerramentaExportacao"; } }

        public string Nome { get { return "Exportação"; } }

        public string Titulo { get { return "Exportação"; } }
    }
}
