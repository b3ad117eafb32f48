/*
 * Motorista and Setor carry explicit values 1 and 2 with Description texts.
 */
using InfraEstrutura.Geral.Mensagens;
using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum Identificadores
    {
        [Description("MOT")]
        Motorista = 1,

        [Description("CD SETOR")]
        Setor = 2
    }
}
