/*
 * Client record holding identity, address, contact and location data, with a code linking it to
 * its client type.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
    public class Clientes
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Longitude, latitude and radius are ints, so fractional degrees cannot be stored
        /// directly; MacroSetorCoordenada uses the same int form.
        /// </summary>
        public int Longitude { get; set; }
        public int Latitude { get; set; }
        public int Raio { get; set; }
        public string TipoPessoa { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        /// <summary>
        /// Numero is a non-nullable int, so an address without a number reads as 0.
        /// </summary>
        public int Numero { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Apagado { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public int CodigoClienteTipos { get; set; }
        /// <summary>
        /// Observacao is a byte array rather than a string, so callers must encode and decode any
        /// text themselves.
        /// </summary>
        public byte[] Observacao { get; set; }
        public string ChaveEstrangeira { get; set; }
    }
}
