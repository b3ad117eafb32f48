using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class TerminalCoordenadas
    {
        public int Codigo { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// The point fields and the centre/radius fields are all nullable integers, and nothing
        /// here requires either set to be filled.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Sequencia { get; set; }
        public int Tipo { get; set; }
        public string Identificador { get; set; }
        public int? CentroLatitude { get; set; }
        public int? CentroLongitude { get; set; }
        public int? Raio { get; set; }
        public string Cor { get; set; }
        public int? CodigoTipoTabela { get; set; }
    }
}
