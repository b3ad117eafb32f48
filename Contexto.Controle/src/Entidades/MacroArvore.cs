/*
 * Serializable record for one node of a macro tree: an optional macro code and status, plus
 * description, type, position, Apagado and value, all kept as strings.
 */
using System;

namespace Contexto.Controle.Entidades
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
