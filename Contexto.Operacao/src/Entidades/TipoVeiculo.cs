using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class TipoVeiculo
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Serializing an instance writes all three icon arrays in full. Any of the arrays may be
        /// null.
        /// </summary>
        public byte[] Icone { get; set; }
        public byte[] IconeDeslocamento { get; set; }
        public byte[] IconeParado { get; set; }
        public int? Categoria { get; set; }

        public virtual Empresa Empresa { get; set; }
        public virtual ICollection<Veiculo> Veiculos { get; set; }
    }
}
