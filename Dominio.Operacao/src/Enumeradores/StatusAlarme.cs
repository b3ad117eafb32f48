namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Each value is the ASCII code of a letter, so a stored one-character status maps directly; a
    /// new member needs its own letter.
    /// </summary>
    public enum StatusAlarme : byte
    {
        Pendente = (byte)'P',

        Finalizado = (byte)'F',

        Abonado = (byte)'A',

        Invalido = (byte)'I',

        Tratamento = (byte)'T',
        // Nome com que o filtro do tempo real envia o status de alarme não selecionado: o valor
        // "todos" do filtro (FiltroStatusAlarmes.Todos).
        NaoSelecionado = (byte)FiltroStatusAlarmes.Todos
    }
}
