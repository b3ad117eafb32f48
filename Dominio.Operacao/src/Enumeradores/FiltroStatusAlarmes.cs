namespace Dominio.Operacao.Enumeradores
{
    public enum FiltroStatusAlarmes
    {
        ComAlarmes = 0,

        /// <summary>
        /// Only the first two members are shifts; Validos = 3 equals SemAlarmes | Pendentes, so do
        /// not combine these as flags.
        /// </summary>
        SemAlarmes = 1<<0,

        Pendentes = 1<<1,

        Validos = 3,

        Invalidos = 4,

        Todos = 5,

        /// <summary>
        /// Nenhum filtro escolhido; fora dos valores da lista de filtros.
        /// </summary>
        Nenhum = -1,
        // Nomes com que os detalhes da operação filtram os alarmes pendentes, válidos
        // (ignorados) e invalidados (revisados).
        Pendente = Pendentes,
        APendente = Pendentes,
        Ignorado = Validos,
        Valido = Validos,
        Revisado = Invalidos,
        Invalido = Invalidos
    }
}
