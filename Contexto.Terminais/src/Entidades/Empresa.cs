/*
 * Serializable company record with its code, an optional planning-company code, display
 * description, legal name and CNPJ tax number.
 */
using System;

namespace Contexto.Terminais.Entidades
{
    [Serializable]
    public class Empresa
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so a company may have no planning code.
        /// </summary>
        public int? CodigoEmpresaPlanejamento { get; set; }
        public string Descricao { get; set; }
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
    }
}
