/*
 * Serializable link between a group code and a setor-operation code, with its own Codigo.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class SetorGrupoSetor
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoGrupo { get; set; }
        public Int32 CodigoSetorOperacao { get; set; }
    }
}
