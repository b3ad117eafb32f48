/*
 * Bit flags that combine with OR, so Fcv | Alarme equals 5.
 */
using System;

namespace InfraEstrutura.SignalR
{
    [Flags]
    public enum Solicitacao
    {
        Fcv = 1,
        TodasFcvs = 2,
        Alarme = 4,
        TodosAlarmes = 8
    }
}
