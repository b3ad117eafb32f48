/*
 * Describes a tool to the view: a constant template name and Knockout view-model name, an
 * identifier from the IdentificadoresFerramentas description, localized name, title and button
 * text, and an ImageResource icon path. Every member except Data is read-only and computed on each
 * read. Data carries whatever payload the caller assigns.
 */
using System.Web.Mvc;
using Area.Comum.Enumeradores;
using Area.VeiculosGenerico.Resource;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.VeiculosGenerico.Models
{
    public class ControlePassagemModel
    {
        public string Template
        {
            get{ return "tool-controle-passagem-tpl";}
        }

        public string ViewModelKnockout
        {
            get { return "ControlePassagemViewModel"; }
        }

        public string FerramentaId
        {
            get { return IdentificadoresFerramentas.ControlePassagens.GetDescricao(); }
        }

        public string Nome
        {
            get { return Resources.VeiculosGenerico.ControlePassagemNome; }
        }

        public string Titulo
        {
            get { return Resources.VeiculosGenerico.ControlePassagemTitulo; }
        }

        public string NomeBotao
        {
            get { return Resources.VeiculosGenerico.ControlePassagemNomeBotao; }
        }

        public object Data {get;set;}

        public string Icone
        {
            get { return ImageResource.GetImg(VeiculosGenericoImagens.IconControlePassagem); }
        }
    }
}
