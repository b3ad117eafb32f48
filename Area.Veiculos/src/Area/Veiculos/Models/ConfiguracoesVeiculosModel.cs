using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.ViewModel;
using System.Web;

namespace Area.Veiculos.Models
{
    /// <summary>
    /// Classe modelo de informações da ferramenta de configurações de Veículos
    /// </summary>
    public class ConfiguracoesVeiculosModel
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public ConfiguracoesVeiculosModel()
        {
            // Data is created here so the view always has an object to bind in Knockout, even when
            // the caller never assigns one.
            Data = new ConfiguracoesVeiculosViewModel();
        }

        /// <summary>
        /// Nome do template
        /// </summary>
        public string Template { get { return "tool-configuracoes-veiculos-tpl"; } }

        /// <summary>
        /// Nome da viewmodel no knockout
        /// </summary>
        public string ViewModelKnockout { get { return "ConfiguracoesVeiculosMarkersFerramentaViewModel"; } }

        /// <summary>
        /// ID da ferramenta
        /// </summary>
        public string FerramentaId { get { return (IdentificadoresFerramentas.VeiculosConfigFerramenta).GetDescricao(); } }

        /// <summary>
        /// Nome da ferramenta
        /// </summary>
        public string Nome { get { return Resources.ResourcesVeiculos.ConfiguracoesVeiculosNome; } }

        /// <summary>
        /// Título da ferramenta
        /// </summary>
        public string Titulo { get { return Resources.ResourcesVeiculos.ConfiguracoesVeiculosTitulo; } }

        /// <summary>
        /// Nome da ferramenta no botão
        /// </summary>
        public string NomeBotao { get { return Resources.ResourcesVeiculos.ConfiguracoesVeiculosNomeBotao; } }

        /// <summary>
        /// Objeto a ser carregado no Knockout
        /// </summary>
        public ConfiguracoesVeiculosViewModel Data { get; set; }

        /// <summary>
        /// Imagem do botão da ferramenta
        /// </summary>
        public string Icone
        {
            // The icon is resolved on every read rather than cached, so each access goes back to
            // the image resource lookup.
            get { return Resource.ImageResource.GetImg(Resources.VeiculosImagens.icon_marker); }
        }

    }
}
