using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaEntidade
    {
        public int Codigo { get; set; }
        public int CodigoLinha { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public string Apagado { get; set; }
        public int? Tipo { get; set; }
        /// <summary>
        /// A string flag; the point-control coordinates and radius below are nullable ints, and
        /// nothing here ties them to the flag.
        /// </summary>
        public string PossuiPontoControle { get; set; }
        public int? PontoControleLatitude { get; set; }
        public int? PontoControleLongitude { get; set; }
        public int? PontoControleRaio { get; set; }
        public int? CodigoRotograma { get; set; }
        public DateTime? VigenciaDe { get; set; }
        public DateTime? VigenciaAte { get; set; }
        public string PossuiRegraSentido { get; set; }

        public virtual Linha Linha { get; set; }
    }
}
