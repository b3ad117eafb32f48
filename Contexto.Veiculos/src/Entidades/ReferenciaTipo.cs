using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// A company's reference category, with its icon bytes.
    /// </summary>
    public class ReferenciaTipo
    {
        public Int32 Codigo { get; set; }
        public string Apagado { get; set; }
        public Int32? Categoria { get; set; }
        public Int32 CodigoEmpresa { get; set; }
        public Byte[] Icone { get; set; }
        public String Descricao { get; set; }       
    }
}
