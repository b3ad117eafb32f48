/*
 * Inactive FCV entry: FCV and line codes as strings, line description and identifier, vehicle
 * type, and the scheduled departure. SaidaPrevista is non-nullable, so an unset value reads as
 * DateTime.MinValue.
 */
using System;

namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class FcvInativa
    {
        public string CodigoFcv { get; set; }

        public string CodigoLinha { get; set; }

        public string DescricaoLinha { get; set; }

        public string IdentificadorLinha { get; set; }

        public string TipoVeiculo { get; set; }

        public DateTime SaidaPrevista { get; set; }

    }
}
