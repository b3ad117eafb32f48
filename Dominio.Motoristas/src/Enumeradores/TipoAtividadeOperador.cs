/*
 * Activity kinds passed to ILogMotorista.GerarLog. Values are implicit, from 0 in declared order,
 * and only the first member carries a Description.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum TipoAtividadeOperador
    {
        [Description("AlteracaoConvocacao")]
        AlteracaoConvocacao,
        FinalizacaoConvocacao,
        InvalidacaoConvocacao,
        AlteracaoVinculacaoAlarme,
        InclusaoConvocacao,
        InclusaoVinculacaoAlarme,
        AlteracaoAlarmePassivelConvocacao,
        ExclusaoConvocacao,
        ReativacaoConvocacao
    }
}
