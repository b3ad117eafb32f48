/*
 * Opening statuses where NaoRoteirizado and Inexistente are aliases sharing the ForaDaAgenda and
 * NaoEncontrado values.
 */
namespace Dominio.Setores.Enumeradores
{
    public enum TipoStatusAbertura
    {
        DentroDaAgenda,

        ForaDaAgenda,

        NaoEncontrado,

        AbertoPeloMotorista,

        NaoRoteirizado = ForaDaAgenda,

        Inexistente = NaoEncontrado
    }
}
