/*
 * Descriptor for the Últimas Posições Visíveis tool. Its Data is a ValoresPesquisaPorMetros handed
 * in through the only constructor, so the range object is set as soon as an instance exists.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaUltimasPosicoesViewModel
    {
        public FerramentaUltimasPosicoesViewModel(ValoresPesquisaPorMetros valoresPesquisaPorMetros)
        {
            this.Data = valoresPesquisaPorMetros;
        }

        public string Template { get { return "template-ultimas-posicoes"; } }
        public string ViewModelKnockout { get { return "FerramentaUltimasPosicoes"; } }

        public string FerramentaId { get { return "FerramentaUltimasPosicoes"; } }

        public string Nome { get { return "Últimas Posições Visíveis"; } }
        public string Titulo { get { return "Últimas Posições Visíveis"; } }
        public string NomeBotao { get { return "Últimas Posições Visíveis"; } }

        public ValoresPesquisaPorMetros Data { get; set; }

        public string Icone { get { return "icon-location3"; } }

    }

    public class ValoresPesquisaPorMetros
    {
        /// <summary>
        /// The three values are stored as given; nothing in this class orders or bounds
        /// ValorInicial against ValorMin and ValorMax.
        /// </summary>
        public ValoresPesquisaPorMetros(int valorInicial, int valorMin, int valorMax)
        {
            this.ValorInicial = valorInicial;
            this.ValorMin = valorMin;
            this.ValorMax = valorMax;
        }

        public int ValorInicial { get; set; }
        public int ValorMin { get; set; }
        public int ValorMax { get; set; }
    }
}
