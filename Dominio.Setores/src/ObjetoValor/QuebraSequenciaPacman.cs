/*
 * Groups tracking history entries with route pacman records; the constructor starts both lists
 * empty, so callers can add to them right away.
 */
using Contexto.Setores.Entidades;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class QuebraSequenciaPacman
    {
        public QuebraSequenciaPacman()
        {
            Historico = new List<RastreamentoHistorico>();
            Pacmans  = new List<SetorRotaPacman>();
        }

        public List<RastreamentoHistorico> Historico { get; set; }
        public List<SetorRotaPacman> Pacmans { get; set; }
    }
}
