/*
 * Describes the vehicle alarm-details grid module to the client. It supplies the template, the
 * Knockout view model name, the module id taken from the Alarmes enum description, a fixed title,
 * on and off icons, and the details data with a display flag that callers set.
 */
using Area.Comum.Enumeradores;
using Area.VeiculosGenerico.Resource;
using InfraEstrutura;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    public class GridVeiculoDetalhesViewModel
    {
        public string Template { get { return "grid-detalhes-veiculo-tpl"; } }

        public string ViewModelKnockout { get { return "VeiculoDetalhesGridModuloViewModel"; } }

        public string ModuloId { get { return ((IdentificadoresModulos)IdentificadoresModulos.Alarmes).Descricao(); } }

        public VeiculoDetalhesViewModel Data { get; set; }

        public string Titulo
        {
            get { return "Alarmes"; }
        }

        /// <summary>
        /// The on and off icons are two distinct image keys, so the module can show its active and
        /// inactive state.
        /// </summary>
        public string IconeOn
        {
            get { return VeiculosGenericoImagens.IconDirAlarmes.GetImg(); }
        }

        public string IconeOff
        {
            get { return VeiculosGenericoImagens.IconDirAlarmes2.GetImg(); }
        }

        public bool ExibeAlarmes { get; set; }
    }
}
