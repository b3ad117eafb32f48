using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor.EdicaoRD
{
    /// <summary>
    /// Um apontamento (campo da macro árvore) de uma função da RD em edição.
    /// </summary>
    public class RDFuncaoApontamentoEdicao
    {
        public int Codigo { get; set; }

        public string Campo { get; set; }

        public string Posicao { get; set; }

        public int Status { get; set; }

        public int? Agrupamentos { get; set; }

        /// <summary>
        /// The date and the time of day are separate members, with Hora a TimeSpan kept apart from
        /// DataApontamento.
        /// </summary>
        public DateTime DataApontamento { get; set; }

        public TimeSpan Hora { get; set; }

        /// <summary>
        /// Horimetro always has a value, while HorimetroData may be null.
        /// </summary>
        public int? HorimetroData { get; set; }

        public int Horimetro { get; set; }

        public double Hodometro { get; set; }

        public int? Consumo { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public bool Pai { get; set; }

        public string Valor { get; set; }

        /// <summary>
        /// ValorValido is a bool, while the option objects are ValorValidoSelecionado and
        /// ValoresValidos.
        /// </summary>
        public bool ValorValido { get; set; }

        public string KeyBalanca { get; set; }

        public RDApontamento ValorValidoSelecionado { get; set; }

        public IEnumerable<RDApontamento> ValoresValidos { get; set; }

        public IEnumerable<RDApontamento> OpcoesApontamentos { get; set; }
    }
}
