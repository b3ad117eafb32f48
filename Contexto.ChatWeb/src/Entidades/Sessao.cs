/*
 * Plain session record linking MatriculaMotorista to CodigoVeiculo within a CodigoEmpresa, with
 * nullable DataInicio and DataFim, MotoristaInvalido held as a string, and no logic.
 */
using System;

namespace Contexto.ChatWeb.Entidades
{
    public class Sessao
    {
        #region Propriedades
        
        public int Codigo { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        public string MatriculaMotorista { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string MotoristaInvalido { get; set; }

        #endregion Propriedades
    }
}
