namespace Contexto.RD.Entidades
{
    #region Referencias

    /// <summary>
    /// Reference point of a company, located by coordinates and a radius.
    /// </summary>
    public class Referencia
    {
        #region Propriedades
        public int Codigo { get; set; }
        
        /// <summary>
        ///     Descrição da referência
        /// </summary>
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Logical deletion flag kept as text.
        /// </summary>
        public string Apagado { get; set; }
        public string ChaveEstrangeira { get; set; }
        public int CodigoTipoReferencia { get; set; }
        public int? Raio { get; set; }
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        /// <summary>
        /// Observation stored as raw bytes, not text.
        /// </summary>
        public byte[] Observacao { get; set; }
        #endregion
    }

    #endregion
}
