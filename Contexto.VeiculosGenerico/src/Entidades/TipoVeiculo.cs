/*
 * Serializable vehicle type per company, with an optional category and three icons stored as raw
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class TipoVeiculo
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
        public Byte[] Icone { get; set; }
        public Byte[] IconeParado { get; set; }
        public Byte[] IconeDeslocamento { get; set; }
        public Int32? Categoria { get; set; }

        /// <summary>
        /// This collection is not virtual, unlike the collections on Veiculo, so a runtime proxy
        /// cannot override it.
        /// </summary>
        public ICollection<Veiculo> Veiculos { get; set; }
    }
}
