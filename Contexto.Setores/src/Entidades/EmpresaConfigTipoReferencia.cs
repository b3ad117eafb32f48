/*
 * Joins a company configuration to a reference type by their two codes, with a Tipo string and
 * navigations to both sides.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class EmpresaConfigTipoReferencia
    {
        public int Codigo { get; set; }
        public int CodigoEmpresaConfig { get; set; }
        public int CodigoTipoReferencia { get; set; }
        public string Tipo { get; set; }
        public virtual EmpresaConfiguracao EmpresaConfiguracao { get; set; }
        public virtual ReferenciaTipo TipoReferencia { get; set; }
    }
}
