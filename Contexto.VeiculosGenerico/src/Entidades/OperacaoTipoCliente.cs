/*
 * Data holder that pairs a client-type code with an operation code and adds a Referenciavel text
 * field, without any behaviour.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class OperacaoTipoCliente
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoTiposClientes { get; set; }
        public Int32 CodigoOperacoes { get; set; }
        public string Referenciavel { get; set; }
    }
}
