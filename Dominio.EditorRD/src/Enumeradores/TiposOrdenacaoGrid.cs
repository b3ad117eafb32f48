/*
 * Grid sort keys numbered 1 to 13.
 */
namespace Dominio.EditorRD.Enumeradores
{
    public enum TiposOrdenacaoGrid
    {
        Controle = 1,
        DataHoraInicio = 2,
        Setor = 3,
        Frota = 4,
        Placa = 5,
        DataHoraFim = 6,
        Turno = 7,
        Regional = 8,
        Origem = 9,
        Homologada = 10,
        DataHoraModificada = 11,
        Motorista = 12,
        /// <summary>
        /// DataExecucao aliases DataHoraInicio (2), so both select the same key.
        /// </summary>
        DataExecucao = DataHoraInicio,
        Status = 13
    }
}
