using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class TipoVeiculo
    {
        public int Codigo { get; set; }

        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Empresa and Veiculos are not virtual, so they load only when included.
        /// </summary>
        public Empresa Empresa { get; set; }        

        public string Apagado { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// Three independent images, any of which may be null.
        /// </summary>
        public byte[] Icone { get; set; }

        public byte[] IconeParado { get; set; }

        public byte[] IconeDeslocamento { get; set; }

        public int? Categoria { get; set; }

        public ICollection<Veiculo> Veiculos { get; set; }
    }
}
