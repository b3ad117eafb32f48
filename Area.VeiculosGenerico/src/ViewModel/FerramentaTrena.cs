namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta da trena (distâncias do histórico) do veículo.
    /// </summary>
    public class FerramentaTrena
    {
        public string Template { get { return "template-trena"; } }

        public string ViewModelKnockout { get { return "FerramentaTrena"; } }

        public string FerramentaId { get { return "FerramentaTrena"; } }

        public string Nome { get { return "Trena"; } }

        public string Titulo { get { return "Trena"; } }
    }
}
