/*
 * Holds a macro definition for an operation, with a status, an optional activation time, an
 * optional CRC value and a version string.
 */
using System;

namespace Contexto.Setores.Entidades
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
