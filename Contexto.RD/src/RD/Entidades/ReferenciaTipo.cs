namespace Contexto.RD.Entidades
{
    #region Referencias

    /// <summary>
    /// Category of reference per company, with an icon stored as raw bytes.
    /// </summary>
    public class ReferenciaTipo
    {
        #region Propriedades
        public int Codigo { get; set; }

        public string Apagado { get; set; }

        public int Categoria { get; set; }

        public int CodigoEmpresa { get; set; }
        
        public byte[] Icone { get; set; }

        public string Descricao { get; set; }

        #endregion
    }

    #endregion
}
