/*
 * The three aliases reuse 1007 and 1008, so each compares equal to its original member.
 */
namespace Dominio.VeiculosGenerico.Enumeradores
{
    public enum PermissoesVeiculos
    {
        Alarmes = 1007,
        Detalhes = 1008,
        CarregarAlarmeVeiculo = Alarmes,
        ControlarListaAlarme = Alarmes,
        ControlarListaDetalhes = Detalhes,
    }
}
