/*
 * Same names and values as TiposAtualizacoesFiscolApp, but each Description holds a plural event
 * name such as NovasTarefas.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    using System.ComponentModel;

    public enum TiposEventosFiscolAppGcm
    {
        [Description("NovosDadosApoio")]
        DadosApoio = 1,

        [Description("NovasTarefas")]
        Tarefa = 2,

        [Description("NovasDemandas")]
        Demanda = 3
    }
}
