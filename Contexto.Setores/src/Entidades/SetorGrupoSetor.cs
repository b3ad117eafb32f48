/*
 * Serializable row that pairs a group code with a sector operation code under its own code.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class SetorGrupoSetor
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public int CodigoSetorOperacao { get; set; }
    }
}
