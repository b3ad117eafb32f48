/*
 * Priorities run from Baixa = 1 to Alta = 3, each with an uppercase Description.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores
{
    using System.ComponentModel;

    public enum TiposPrioridadesDemanda
    {
        [Description("BAIXA")]
        Baixa = 1,

        [Description("MEDIA")]
        Media = 2,
        
        [Description("ALTA")]
        Alta = 3,
    }
}
