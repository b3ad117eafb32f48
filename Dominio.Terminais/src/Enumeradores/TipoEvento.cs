/*
 * Event kinds numbered 0 to 9, covering line, connection, configuration, installer, panel and
 * access notifications.
 */
namespace Dominio.Terminais.Enumeradores
{
    public enum TipoEvento
    {
        Linha = 0,
        UsuarioDesconectado = 1,
        HorarioServer = 2,
        SalvarConfiguracao = 3,
        Instalador = 4,
        Paineis = 5,
        JoaoVoceTaBem = 6,
        AcessoNaoPermitido = 7,
        ConnectionID = 8,
        SaiuTerminal = 9,
    }
}
