/*
 * Data holder that pairs a reference-type code with an operation code and adds a Referenciavel
 * text field, without any behaviour.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class OperacaoTipoReferencia
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoTipoReferencias { get; set; }
        public Int32 CodigoOperacoes { get; set; }
        public String Referenciavel { get; set; }
    }
}
