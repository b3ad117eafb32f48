/*
 * View options for a template configuration: a page title, a paging time as a string, real-time
 * and forecast switches, a date-forecast switch and the ConsiderarEnlaces setting.
 */
using Contexto.Terminais.Tipos;

namespace Contexto.Terminais.Entidades
{
    public class TemplateConfigVisualizacao
    {        
        public int Codigo { get; set; }        
        
        public int CodigoTemplateConfig { get; set; }        
        public string TituloPagina { get; set; }        
        
        public TiposLogicos ExibirChegadaPrevisao { get; set; }
        
        public TiposLogicos ExibirTempoReal { get; set; }
        
        public TiposLogicos IconeTempoReal { get; set; }
        public string TempoPaginacao { get; set; }
        /// <summary>
        /// A plain int, not TiposLogicos like its neighbors, so its values are not limited to that
        /// type's members.
        /// </summary>
        public int ConsiderarEnlaces { get; set; }
        public virtual TemplateConfig TemplateConfig { get; set; }

        public TiposLogicos ExibeDataPrevisao { get; set; }
    }
}
