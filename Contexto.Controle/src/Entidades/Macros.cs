/*
 * Serializable macro header: a description, the owning operation code, string Apagado and Status
 * fields, an optional activation time, an optional CRC and a version string.
 */
using System;

namespace Contexto.Controle.Entidades
{
    [Serializable]
    public class Macros
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoOperacao { get; set; }
        public string Apagado { get; set; }
        public string Status { get; set; }
        public DateTime? DataHoraAtivacao { get; set; }
        public int? CRC { get; set; }
        public string Versao { get; set; }
    }
}
