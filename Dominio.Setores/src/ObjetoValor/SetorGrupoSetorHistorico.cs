/*
 * Links a sector code to a group code from DataAtivacao to an optional DataRemocao, with a
 * one-character ExibeSetores flag.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorGrupoSetorHistorico
    {
        public DateTime DataAtivacao { get; set; }
        public DateTime? DataRemocao { get; set; }
        public Char ExibeSetores { get; set; }
        public int CodigoGrupo { get; set; }
        public int CodigoSetor { get; set; }
    }
}
