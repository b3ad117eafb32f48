/*
 * Template configuration that the panel display settings hang from: per-platform colors, company
 * logo, grid columns, footer, view options and layout. It also holds the panel-template links that
 * assign it to panels by shift.
 */
using System.Collections.Generic;
using Area.Terminais.Resource;
using Contexto.Terminais.Tipos;

namespace Contexto.Terminais.Entidades
{
    public class TemplateConfig
    {
        public int Codigo { get; set; }
        
        public int CodigoTemplate { get; set; }                
        
        public TiposLogicos Customizado { get; set; }
        
        public virtual Template Template { get; set; }
        /// <summary>
        /// Each child collection's rows point back here through their own CodigoTemplateConfig.
        /// </summary>
        public virtual ICollection<TemplateConfigPlataforma> Plataforma { get; set; }
        public virtual ICollection<TemplateConfigEmpresa> Empresa { get; set; }
        public virtual ICollection<TemplateConfigColunas> Colunas { get; set; }
        public virtual ICollection<TemplateConfigRodape> Rodape { get; set; }
        public virtual ICollection<TemplateConfigVisualizacao> Visualizacao { get; set; }
        public virtual ICollection<TemplateConfigLayout> Layout { get; set; }
        public virtual ICollection<PainelTemplate> PainelTemplate { get; set; }
    }
}
