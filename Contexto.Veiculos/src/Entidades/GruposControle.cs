using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Named control group for vehicles.
    /// </summary>
    [Serializable]
    public class GruposControle
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string MultiGrupo { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// CodigoEmpresa is a string here, unlike the int company codes elsewhere, so joins need
        /// conversion.
        /// </summary>
        public string CodigoEmpresa { get; set; }
    }
}
