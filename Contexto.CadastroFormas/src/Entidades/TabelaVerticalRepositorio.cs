/*
 * One stored value for a field and table within a group, kept in the nullable ValorInteiro or in
 * ValorString, plus the TabelaVerticalRepositorioLinha rows attached to it.
 */
using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class TabelaVerticalRepositorio
    {
        public int Codigo { get; set; }

        public int CodigoGrupo { get; set; }

        public string Apagado { get; set; }

        public int? ValorInteiro { get; set; }

        public string ValorString { get; set; }

        public int CodigoCampo { get; set; }

        public int CodigoTabela { get; set; }

        public virtual ICollection<TabelaVerticalRepositorioLinha> TabVertLinhas { get; set; }
    }
}
