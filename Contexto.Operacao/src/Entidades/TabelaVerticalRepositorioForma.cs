using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class TabelaVerticalRepositorioForma
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Only Forma has a navigation here; CodigoGrupo is a bare code.
        /// </summary>
        public int CodigoForma { get; set; }
        public int CodigoGrupo { get; set; }
        public string Apagado { get; set; }

        public virtual Forma Forma { get; set; }
    }
}
