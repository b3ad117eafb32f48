/*
 * Assigns a vehicle to a line-table row by their codes, with a nullable end time.
 */
using System;

namespace Contexto.Terminais.Entidades
{
    
    public class LinhasTabelasVeiculo
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public int CodigoLinhaTabela { get; set; }

        public DateTime? DataHoraFim { get; set; }
    }
}
