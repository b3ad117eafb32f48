using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Cliente com ponto e raio no mapa (CLIENTES).
    /// </summary>
    [Serializable]
    public class Clientes
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Position and Raio are non-nullable ints, so an unset client reads as 0, 0 with radius 0
        /// rather than null.
        /// </summary>
        public int Longitude { get; set; }
        public int Latitude { get; set; }
        public int Raio { get; set; }
        public string TipoPessoa { get; set; }
        /// <summary>
        /// CNPJ and CEP are strings, which keeps any leading zeros.
        /// </summary>
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public int Numero { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Apagado { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        /// <summary>
        /// Observacao is a byte array, not a string.
        /// </summary>
        public byte[] Observacao { get; set; }
        public int CodigoClienteTipos { get; set; }
        public string ChaveEstrangeira { get; set; }
    }
}
