using System;
using Xunit;

namespace Enterprise.Tests.Setores
{
    /// <summary>The sectors' live events.</summary>
    public class SetoresTests
    {
        /// <summary>The last periodic's stamp, which orders a vehicle's events, keeps the afternoon hours.</summary>
        [Fact]
        public void PontoPeriodico_Timestamp_UsaAs24Horas()
        {
            var ponto = new Dominio.Setores.ObjetoValor.Eventos.TPontoPeriodico { DataHora = new DateTime(2024, 3, 5, 14, 7, 9) };

            Assert.Equal("20240305140709", ponto.TimestampUltimoPeriodico);
        }
    }
}
