/*
 * Serializable pair of alarms, one edited and one reversed, that can be cloned.
 */
using System;
using Contexto.Operacao.Entidades;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class VeiculosAlarmesEditadosDE : ICloneable
    {
        public VeiculoAlarme AlarmeEditado { get; set; }
        public VeiculoAlarme AlarmeEstornado { get; set; }
        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy shares both VeiculoAlarme instances with the
            // original.
            return this.MemberwiseClone();
        }
    }
}
