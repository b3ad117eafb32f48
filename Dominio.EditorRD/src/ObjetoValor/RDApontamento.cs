/*
 * Describes one apontamento of an RD: a numeric code, text description, position and value, plus
 * an optional numeric status.
 */
using Dominio.Comum;

namespace Dominio.EditorRD.ObjetoValor
{
    public class RDApontamento
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Posicao { get; set; }
        public string Valor { get; set; }

        public int? Status { get; set; }
    }
}
