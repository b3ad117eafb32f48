using System.Collections.Generic;
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Dominio.Veiculos.ObjetoValor;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta das linhas dos veículos da empresa do usuário.
    /// </summary>
    public class FerramentaLinhasVeiculos
    {
        /// <summary>
        /// Template and ViewModelKnockout are plain string keys. Nothing here checks them, so
        /// renaming the template or view model needs the same change here.
        /// </summary>
        public string Template { get { return "tool-linhas-veiculos-tpl"; } }

        public string ViewModelKnockout { get { return "FerramentaLinhasVeiculosViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaLinhasVeiculos.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaLinhasVeiculosNome; } }

        public string Titulo { get { return ResourcesVeiculos.FerramentaLinhasVeiculosTitulo; } }

        public string NomeBotao { get { return ResourcesVeiculos.FerramentaLinhasVeiculosNomeBotao; } }

        /// <summary>
        /// Data is the only settable member and stays null until the caller fills it. Every other
        /// member is fixed for this tool.
        /// </summary>
        public List<ItemSelecionavel> Data { get; set; }
    }
}
