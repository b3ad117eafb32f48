/*
 * Classifies a fiscal with a numeric id and description text.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class TipoFiscal
    {
        public int Id { get; set; }

        public String Descricao { get; set; }
    }
}
