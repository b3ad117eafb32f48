/*
 * Serializable subtype of VeiculoAlarme that adds no members.
 */
using Contexto.Operacao.Entidades;
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class GrupoAlarmesDE : VeiculoAlarme
    {
    }
}
