/*
 * Describes the vehicle marker configuration tool to the client. It supplies the template id, the
 * Knockout view model name, the tool id, localized labels, an icon and a
 * ConfiguracoesVeiculosViewModel as its data. Apart from Data, every member is computed on each
 * read, so only Data carries state.
 */
using Area.Comum.Enumeradores;
using Area.Comum.Resources;
using Area.VeiculosGenerico.Resource;
using Area.VeiculosGenerico.ViewModel;
using InfraEstrutura;
using Resources;
using System;
using System.Web;

namespace Area.VeiculosGenerico.Models
{
    public class ConfiguracoesVeiculosModel
    {
        /// <summary>
        /// Data is created here so a fresh model never exposes a null payload to the view.
        /// </summary>
        public ConfiguracoesVeiculosModel()
        {
            Data = new ConfiguracoesVeiculosViewModel();
        }
        public String Template { get { return "tool-configuracoes-veiculos-tpl"; } }

        public String ViewModelKnockout { get { return "ConfiguracoesVeiculosMarkersFerramentaViewModel"; } }

        public String FerramentaId { get { return ((IdentificadoresFerramentas)IdentificadoresFerramentas.ConfiguracoesVeiculos).Descricao(); } }

        public String Nome { get { return Resources.VeiculosGenerico.ConfiguracoesVeiculosNome; } }

        public String Titulo { get { return Resources.VeiculosGenerico.ConfiguracoesVeiculosTitulo; } }

        public String NomeBotao { get { return Resources.VeiculosGenerico.ConfiguracoesVeiculosNomeBotao; } }

        public ConfiguracoesVeiculosViewModel Data { get; set; }

        public String Icone { get { return VeiculosGenericoImagens.icon_marker.GetImg(); } }
    }
}
