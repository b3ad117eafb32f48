/*
 * Links a Referencia to a setor or a macro setor; both codes are nullable, so a row may carry
 * either one, both or neither.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class ReferenciaArea
    {

        public Int32 Codigo { get; set; }
        public Int32 CodigoReferencia { get; set; }
        public Int32? CodigoSetor { get; set; }
        public Int32? CodigoMacroSetor { get; set; }
        public string Apagado { get; set; }
    }
}
