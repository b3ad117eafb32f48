/*
 * Describes the vehicle-operations configuration tool to the client. It supplies the template id,
 * the Knockout view model name, the tool id and localized labels. Data is the only settable member
 * and holds the selectable items the caller loads; the icon path is resolved through the area's
 * image resource.
 */
using Area.Comum.Enumeradores;
using Area.VeiculosGenerico.Resource;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura;
using Resources;
using System;
using System.Collections.Generic;
using System.Web;

namespace Area.VeiculosGenerico.Models
{
    public class ConfiguracoesOperacoesVeiculosModel
    {
        public String Template { get { return "tool-operacoes-veiculos-tpl"; } }

        public String ViewModelKnockout { get { return "ConfiguracoesVeiculosOperacoesFerramentaViewModel"; } }

        /// <summary>
        /// The tool id is the Descricao text of the enum member, so it changes if that member's
        /// description changes.
        /// </summary>
        public String FerramentaId { get { return ((IdentificadoresFerramentas)IdentificadoresFerramentas.ConfiguracoesOperacoesVeiculos).Descricao(); } }

        public String Nome { get { return Resources.VeiculosGenerico.ConfiguracoesOperacoesVeiculosNome; } }

        public String Titulo { get { return Resources.VeiculosGenerico.ConfiguracoesOperacoesVeiculosTitulo; } }

        public String NomeBotao { get { return Resources.VeiculosGenerico.ConfiguracoesOperacoesVeiculosNomeBotao; } }

        /// <summary>
        /// Starts null; the caller must fill it before the tool is rendered if the template reads
        /// it.
        /// </summary>
        public IEnumerable<ItemSelecionavel> Data { get; set; }

        public String Icone { get { return VeiculosGenericoImagens.icon_operacao.GetImg(); } }
    }
}
