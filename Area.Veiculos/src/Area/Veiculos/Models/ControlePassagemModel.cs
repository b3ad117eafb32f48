using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.ViewModel;
using System;
using System.Web;

namespace Area.Veiculos.Models
{
    /// <summary>
    /// Classe modelo de informações da ferramenta de controle de passagem de Veículos
    /// </summary>
    public class ControlePassagemModel
    {

        /// <summary>
        /// Nome do template
        /// </summary>
        public string Template { get { return "tool-controle-passagem-tpl"; } }

        /// <summary>
        /// Nome da viewmodel no knockout
        /// </summary>
        public string ViewModelKnockout { get { return "ControlePassagemViewModel"; } }

        /// <summary>
        /// ID da ferramenta
        /// </summary>
        public string FerramentaId { get { return (IdentificadoresFerramentas.VeiculosControlePassagem).GetDescricao(); } }

        /// <summary>
        /// Nome da ferramenta
        /// </summary>
        public string Nome { get { return Resources.ResourcesVeiculos.ControlePassagemNome; } }

        /// <summary>
        /// Título da ferramenta
        /// </summary>
        public string Titulo { get { return Resources.ResourcesVeiculos.ControlePassagemTitulo; } }

        /// <summary>
        /// Nome da ferramenta no botão
        /// </summary>
        public string NomeBotao { get { return Resources.ResourcesVeiculos.ControlePassagemNomeBotao; } }

        /// <summary>
        /// Objeto a ser carregado no Knockout
        /// </summary>
        public Object Data { get; set; }

        /// <summary>
        /// Imagem do botão da ferramenta
        /// </summary>
        public string Icone
        {
            // The icon is resolved on every read from the image resources; unlike the settings
            // tool, Data has no default and stays null until a caller sets it.
            get { return Resource.ImageResource.GetImg(Resources.VeiculosImagens.IconControlePassagem); }
        }
    }
}
