/*
 * Describes the vehicle operations settings tool to the page: fixed template and Knockout view
 * model names, an id from the IdentificadoresFerramentas enum description, localized labels, an
 * icon path resolved through ImageResource, and the selectable items in Data.
 */
using System.Collections.Generic;
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Area.Veiculos.Resource;
using Dominio.Veiculos.ObjetoValor;
using Resources;

namespace Area.Veiculos.Models
{
    public class ConfiguracoesOperacoesVeiculosModel
    {
        public string Template
        {
            get { return "tool-operacoes-veiculos-tpl"; }
        }

        public string ViewModelKnockout
        {
            get { return "ConfiguracoesVeiculosOperacoesFerramentaViewModel"; }
        }

        public string FerramentaId
        {
            get
            {
                // The id is the description text of the enum member, so changing that description
                // changes this value.
                return IdentificadoresFerramentas.ConfiguracoesOperacoesVeiculos.GetDescricao();
            }
        }

        public string Nome
        {
            get { return ResourcesVeiculos.ConfiguracoesOperacoesVeiculosNome; }
        }

        public string Titulo
        {
            get { return ResourcesVeiculos.ConfiguracoesOperacoesVeiculosTitulo; }
        }

        public string NomeBotao
        {
            get { return ResourcesVeiculos.ConfiguracoesOperacoesVeiculosNomeBotao; }
        }

        /// <summary>
        /// Set do "monte" dos filtros 
        /// </summary>
        public IEnumerable<ItemSelecionavel> Data { get; set; }

        public string Icone
        {
            get { return Resources.VeiculosImagens.IconOperacao.GetImg(); }
        }
    }
}
