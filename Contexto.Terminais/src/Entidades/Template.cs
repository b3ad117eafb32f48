/*
 * Named panel template for a company, grouping the TemplateConfig rows that point back to it by
 * CodigoTemplate.
 */
using System.Collections.Generic;

namespace Contexto.Terminais.Entidades
{
    public class Template
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ICollection<TemplateConfig> TemplateConfig { get; set; }
    }
}
