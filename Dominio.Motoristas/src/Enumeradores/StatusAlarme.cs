/*
 * Alarm statuses: each value is its letter's char code, and Description repeats that letter, which
 * reactivation compares with linked alarm statuses.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum StatusAlarme
    {
        [Description("D")]
        Deletado = 'D',

        [Description("A")]
        Abonado = 'A',

        [Description("F")]
        Finalizado = 'F',

        [Description("I")]
        Invalido = 'I'
    }
}
