/*
 * Plain record of a reference point for an empresa, with its type code, optional radius and
 * coordinates, contact details and notes.
 */
namespace Contexto.Comum.Entidades
{
    public class Referencia
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string ChaveEstrangeira { get; set; }
        public int CodigoTipoReferencia { get; set; }
        public int? Raio { get; set; }
        /// <summary>
        /// Coordinates are int?, not floating point. Any scaling is not defined by this class.
        /// </summary>
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        /// <summary>
        /// Observacao is held as raw bytes, not text.
        /// </summary>
        public byte[] Observacao { get; set; }
    }
}
