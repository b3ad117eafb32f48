/*
 * Holds the vehicle, user and table-line codes with execution, start and optional end times that
 * the command service posts.
 */
using System;

namespace Dominio.GestaoFrota.ObjetoValor
{
    public class LinhaTabelaAlterarVeiculoComando
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoLinhaTabelaJornada { get; set; }

        public DateTime DataHoraExecucao { get; set; }
        public DateTime DataHoraInicio { get; set; }
        public Nullable<DateTime> DataHoraFim { get; set; }
    }
}
