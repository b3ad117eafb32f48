/*
 * Estatísticas module descriptor with constant template, view-model and label strings, an untyped
 * Data, and an Icone holding two CSS classes. Its id, ModuloEstatistica, differs from the
 * view-model name.
 */
namespace Area.SetoresShape.ViewModel
{
    public class ModuloEstatisticas
    {
        public string Template { get { return "template-estatisticas"; } }
        public string ViewModelKnockout { get { return "ModuloEstatisticasViewModel"; } }

        public string FerramentaId { get { return "ModuloEstatistica"; } }

        public string Nome { get { return "Estatísticas"; } }
        public string Titulo { get { return "Estatísticas"; } }
        public string NomeBotao { get { return "Estatísticas"; } }

        public object Data { get; set; }

        public string Icone { get { return "btn-stats stats-blue"; } }
    }
}
