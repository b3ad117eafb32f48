namespace Dominio.EditorRotas.ObjetoValor
{
    using System.Collections.Generic;

    /// <summary>
    /// Builds the seven-day schedule in a fixed order, index equal to day number, from Sunday (0)
    /// to Saturday (6).
    /// </summary>
    public class AgendaSemana
    {
        public List<DadosColetaAgenda> DadosColetasDiasSemana { get; set; }

        public AgendaSemana(bool HabilitadoDomingo, bool HabilitadoSegunda, bool HabilitadoTerca, bool HabilitadoQuarta, bool HabilitadoQuinta, bool HabilitadoSexta, bool HabilitadoSabado)
        {
            // Only the enabled flag is set; Hora stays null and VelMedia stays 0 until filled in
            // elsewhere.
            this.DadosColetasDiasSemana = new List<DadosColetaAgenda>()
            {
                new DadosColetaAgenda()
                {
                    // Numbering matches System.DayOfWeek, so a value can be cast directly: 0 is
                    // Sunday, 6 is Saturday.
                    DiaSemana = 0,
                    Habilitado = HabilitadoDomingo
                },
                new DadosColetaAgenda()
                {
                    DiaSemana = 1,
                    Habilitado = HabilitadoSegunda
                },
                new DadosColetaAgenda()
                {
                    DiaSemana = 2,
                    Habilitado = HabilitadoTerca
                },
                new DadosColetaAgenda()
                {
                    DiaSemana = 3,
                    Habilitado = HabilitadoQuarta
                },
                new DadosColetaAgenda()
                {
                    DiaSemana = 4,
                    Habilitado = HabilitadoQuinta
                },
                new DadosColetaAgenda()
                {
                    DiaSemana = 5,
                    Habilitado = HabilitadoSexta
                },
                new DadosColetaAgenda()
                {
                    DiaSemana = 6,
                    Habilitado = HabilitadoSabado
                }
            };
        }
    }

    /// <summary>
    /// One day's collection data within a weekly schedule.
    /// </summary>
    public class DadosColetaAgenda
    {
        /// <summary>
        /// Número de dia da semana, de 0 a 6, onde 0 é domingo e 6 é Sábado.
        /// </summary>
        public int DiaSemana { get; set; }

        /// <summary>
        /// Hora inicial da coleta.
        /// </summary>
        public System.TimeSpan? Hora { get; set; }

        /// <summary>
        /// Velocidade média de carro que faz a rota.
        /// </summary>
        public float VelMedia { get; set; }

        /// <summary>
        /// Indica, se é para consultar a rota naquela data.
        /// </summary>
        public bool Habilitado { get; set; }
    }
}
