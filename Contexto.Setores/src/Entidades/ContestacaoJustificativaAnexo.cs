/*
 * Stores one attachment of a justification, linked by CodigoJustificativa and timestamped by
 * DataHora, with the attachment itself held as a string.
 */
using System;

namespace Contexto.Setores.Entidades
{
    public class ContestacaoJustificativaAnexo
    {
        public int Codigo { get; set; }

        public int CodigoJustificativa { get; set; }

        public DateTime DataHora { get; set; }

        public string Anexo { get; set; }
        public virtual ContestacaoJustificativa ContestacaoJustificativa { get; set; }
    }
}
