/*
 * Pairs a sector entity with two percentages, overall and out of order, and an optional execution
 * date.
 */
using Contexto.Setores.Entidades;
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorPorcentagem
    {
        public Setor Setor { get; set; }
        public double Porcentagem { get; set; }
        public double PorcentagemForaOrdem { get; set; }
        public DateTime? DataExecucao { get; set; }
    }
}
