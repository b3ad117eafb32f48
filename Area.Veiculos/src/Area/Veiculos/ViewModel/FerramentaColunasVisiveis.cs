using System.Collections.Generic;
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Dominio.Veiculos.ObjetoValor;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta das colunas visíveis da grade de veículos.
    /// </summary>
    public class FerramentaColunasVisiveis
    {
        /// <summary>
        /// Template and ViewModelKnockout are plain string keys. Nothing here checks them, so
        /// renaming the template or view model needs the same change here.
        /// </summary>
        public string Template { get { return "tool-colunas-visiveis-tpl"; } }

        public string ViewModelKnockout { get { return "FerramentaColunasVisiveisViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaColunasVisiveis.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaColunasVisiveisNome; } }

        public string Titulo { get { return ResourcesVeiculos.FerramentaColunasVisiveisTitulo; } }

        public string NomeBotao { get { return ResourcesVeiculos.FerramentaColunasVisiveisNomeBotao; } }

        /// <summary>
        /// Data is the only settable member and stays null until the caller fills it. Every other
        /// member is fixed for this tool.
        /// </summary>
        public List<ItemSelecionavel> Data { get; set; }
    }
}
