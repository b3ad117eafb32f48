/*
 * Describes a reference type of a company, with an integer category, an icon stored as raw bytes
 * and a virtual collection of company configurations linked to the type.
 */
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    #region Referencias

    public class ReferenciaTipo
    {
        #region Propriedades
        public int Codigo { get; set; }

        public string Apagado { get; set; }

        public int Categoria { get; set; }

        public int CodigoEmpresa { get; set; }
        
        public byte[] Icone { get; set; }

        public string Descricao { get; set; }

        public virtual ICollection<EmpresaConfigTipoReferencia> EmpresasConfigTiposReferencias { get; set; }

        #endregion
    }

    #endregion
}
