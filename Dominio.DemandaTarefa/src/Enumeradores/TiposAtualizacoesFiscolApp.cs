/*
 * Update kinds numbered 1 to 3. They share names and values with TiposEventosFiscolAppGcm, and
 * each Description repeats the member name.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    using System.ComponentModel;

    public enum TiposAtualizacoesFiscolApp
    {
        [Description("DadosApoio")]
        DadosApoio = 1,

        [Description("Tarefa")]
        Tarefa = 2,

        [Description("Demanda")]
        Demanda = 3
    }
}
