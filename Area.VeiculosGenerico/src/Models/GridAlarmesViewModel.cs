/*
 * Pairs a fixed grid template name with the model that holds the vehicle alarm list shown in that
 * grid.
 */
using InfraEstrutura;
using System.Web;
using System.Web.Mvc;
using Area.VeiculosGenerico.Ioc;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;

// ReSharper disable once CheckNamespace
namespace Area.VeiculosGenerico.Models
{
    public class GridAlarmesViewModel
    {
        public string Template
        {
            get { return "grid-alarmes-veiculos-tpl"; }
            set { var novo_template = value; }
        }

        public VeiculosAlarmesModel Data { get; set; }
    }
}
