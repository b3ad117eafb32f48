/*
 * Display settings for a template: page title, paging time, flags for predicted arrival, real time
 * and its icon, a prediction type, a considered enlace value, a limit for predicted arrivals, a
 * company code, and whether the prediction date is shown.
 */
namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class ConfiguracaoVisualizacao
    {
        public int Codigo { get; set; }

        public int CodigoTemplateConfig { get; set; }

        public string TituloPagina { get; set; }

        public bool ExibirChegadaPrevisao { get; set; }

        public bool ExibirTempoReal { get; set; }

        public bool IconeTempoReal { get; set; }

        public string TempoPaginacao { get; set; }

        public int ConsiderarEnlaces { get; set; }

        public string CodigoPainel { get; set; }

        public string TipoPrevisao { get; set; }

        public bool TempoReal { get; set; }

        public bool IconTempoReal { get; set; }

        public int LimiteMaxChegadaPrevisaoHora { get; set; }

        public int CodigoEmpresa { get; set; }

        public bool ExibeDataPrevisao { get; set; }
        
    }
}
