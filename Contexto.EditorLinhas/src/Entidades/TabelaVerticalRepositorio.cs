using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class TabelaVerticalRepositorio
    {
        public int Codigo { get; set; }

        public int CodigoGrupo { get; set; }

        public string Apagado { get; set; }

        /// <summary>
        /// A value may sit in ValorInteiro or in ValorString, so readers have to check both.
        /// </summary>
        public int? ValorInteiro { get; set; }

        public string ValorString { get; set; }

        public int CodigoCampo { get; set; }

        public int CodigoTabela { get; set; }

        public virtual ICollection<TabelaVerticalRepositorioLinha> TabVertLinhas { get; set; }
    }
}
