/*
 * Two enums of hand-set integer codes: FlagFuncao uses 11 and 12, and FlagCampo runs consecutively
 * from 9 to 31.
 */
namespace Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor
{
    public enum FlagFuncao
    {
        IniciarFuncao = 11,
        CargaDados = 12
    }

    /// <summary>
    /// Values are explicit, so a new member needs its own unused number.
    /// </summary>
    public enum FlagCampo
    {
        CampoChave = 9,
        AutoIncremento = 10,
        DigVerificador = 11,
        LeituraAD = 12,
        ApontamentoPorParada = 13,
        CampoRequerValidacao = 14,
        CampoRequerConfirmacao = 15,
        CampoAtividade = 16,
        CampoRetorno = 17,
        ParcialPorMotorista = 18,
        CampoCliente = 19,
        TabelaNivel1 = 20,
        TabelaNivel2 = 21,
        TabelaNivel3 = 22,
        Peso = 23,
        Coletor = 24,
        TrocaMotorista = 25,
        SetorColeta = 26,
        CampoDescarga = 27,
        TicketPesagem = 28,
        Aterro = 29,
        InicioDescarga = 30,
        FimDescarga = 31
    }
}
