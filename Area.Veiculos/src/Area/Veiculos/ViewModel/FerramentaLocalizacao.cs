using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta de localização de endereços, formas e referências no mapa dos detalhes.
    /// </summary>
    public class FerramentaLocalizacao
    {
        public string Template { get { return "tool-localizacao-tpl"; } }

        public string ViewModelKnockout { get { return "FerramentaLocalizacaoViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaLocalizacao.GetDescricao(); } }
    }
}
