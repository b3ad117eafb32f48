/*
 * Plain record that links an operation code, a setor code and an agenda code under its own Codigo,
 * with no logic of its own.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class OperacaoSetor
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoOperacao { get; set; }
        public Int32 CodigoSetor { get; set; }
        public Int32 CodigoAgenda { get; set; }
    }
}
