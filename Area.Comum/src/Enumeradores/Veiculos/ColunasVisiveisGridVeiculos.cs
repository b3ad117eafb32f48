/*
 * Columns of the vehicle grid, each with a description string as its text key.
 */
using System.ComponentModel;

namespace Area.Comum.Enumeradores.Veiculos
{
    /// <summary>
    /// Values run from 1 to 17 with no gaps or aliases, so zero matches no column.
    /// </summary>
    public enum ColunasVisiveisGridVeiculos
    {
        [Description("Tipo")]
        Tipo = 1,
        [Description("Identificador")]
        Identificador = 2,
        [Description("Descricao")]
        Descricao = 3,
        [Description("Placa")]
        Placa = 4,
        [Description("NumeroSerie")]
        NumeroSerie = 5,
        [Description("Linha")]
        Linha = 6,
        [Description("Operacao")]
        Operacao = 7,
        [Description("Conectado")]
        Conectado = 8,
        [Description("StatusIgnicao")]
        StatusIgnicao = 9,
        [Description("Velocidade")]
        Velocidade = 10,
        [Description("AlarmesPendetes")]
        AlarmesPendentes = 11,
        [Description("DataHora")]
        DataHora = 12,
        [Description("TempoParado")]
        TempoParado = 13,
        [Description("GrupoControle")]
        GrupoControle = 14,
        [Description("Motorista")]
        Motorista = 15,
        [Description("Reserva")]
        Reserva = 16,
        /// <summary>
        /// The description uses the accented spelling, so a text match must use these exact
        /// characters rather than the member name.
        /// </summary>
        [Description("Manutenção")]
        Manutencao = 17
    }
}
