using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// A reference point of a company, with a position and a radius.
    /// </summary>
    public class Referencia
    {
        public Int32 Codigo { get; set; }
        public string Descricao { get; set; }
        public Int32 CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string ChaveEstrangeira { get; set; }
        public Int32 CodigoTipoReferencia { get; set; }
        /// <summary>
        /// Raio, Longitude and Latitude are nullable integers, so a row may have no position, and
        /// coordinates are held as whole numbers.
        /// </summary>
        public Int32? Raio { get; set; }
        public Int32? Longitude { get; set; }
        public Int32? Latitude { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        /// <summary>
        /// Observacao is raw bytes, not text.
        /// </summary>
        public Byte[] Observacao { get; set; }
    }
}
