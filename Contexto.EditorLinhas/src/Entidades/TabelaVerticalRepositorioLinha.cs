using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class TabelaVerticalRepositorioLinha
    {
        public int Codigo { get; set; }

        /// <summary>
        /// Only codes are held here; no Linha reference comes with this row.
        /// </summary>
        public int CodigoLinha { get; set; }

        public int CodigoGrupo { get; set; }

        public string Apagado { get; set; }

        public virtual TabelaVerticalRepositorio Repositorio { get; set; }
    }
}
