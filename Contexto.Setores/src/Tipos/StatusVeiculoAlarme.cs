using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Status de VEICULOS_ALARMES.STATUS: a descrição é a letra gravada na coluna.
    /// </summary>
    public enum StatusVeiculoAlarme
    {
        [Description("F")]
        Resolvido
    }
}
