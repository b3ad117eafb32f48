/*
 * Gathers a Setor for one execution date with its Pacman records, SetorRealizadoMotorista and
 * RotaCompletaSetor records, a selected SetorEvento and a percentage.
 */
using Contexto.Setores.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class DetalheSetor
    {
        public Setor Setor { get; set; }

        public IEnumerable<Pacman> Pacmans { get; set; }

        public IEnumerable<SetorRealizadoMotorista> SetoresRealizado { get; set; }

        public Eventos.SetorEvento SetorSelecionado { get; set; }

        public DateTime DataExecucao { get; set; }

        /// <summary>
        /// Drops the time of DataExecucao. The '/' takes the current culture's date separator.
        /// </summary>
        public String DataDisplay { get { return DataExecucao.ToString("dd/MM/yyyy"); } }

        public double Porcentagem { get; set; }

        public IEnumerable<RotaCompletaSetor> RotasCompletas { get; set; }
    }
}
