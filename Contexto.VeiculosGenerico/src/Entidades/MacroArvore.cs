/*
 * Serializable macro entry with an optional macro code and status. Its description, type, position
 * and value are all strings, so Posicao is not numeric.
 */
using System;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class MacroArvore
    {
        public int Codigo { get; set; }
        public int? CodigoMacro { get; set; }
        public int? Status { get; set; }
        public string Descricao { get; set; }
        public string Tipo { get; set; }
        public string Posicao { get; set; }
        public string Apagado { get; set; }
        public string Valor { get; set; }
    }
}
