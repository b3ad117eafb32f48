/*
 * Data for editing one app configuration: its operation, optional macro, starting app, vertical
 * app settings and macro lists. A second class pairs a list of apps with a filter.
 */
namespace Dominio.Controle.ObjetoValor
{
    using global::Aplicacao.Geral.Componente.Filtro;
    using System.Collections.Generic;

    public class AplicacaoConfig
    {
        public int Codigo { get; set; }
        public int CodigoOperacao { get; set; }
        public int? CodigoMacro { get; set; }
        public int CodigoAppInicial { get; set; }
        public List<ConfiguracaoAplicacaoVertical> ConfigAplicacao { get; set; }
        public int CodigoEmpresa { get; set; }
        public List<ListaMacros> ListaMacros { get; set; }       
    }

    public class AplicacaoFiltro
    {
        public IEnumerable<Aplicacao> Apps { get; set; }
        public FiltroDalnolia Filtro { get; set; }
    }
}
