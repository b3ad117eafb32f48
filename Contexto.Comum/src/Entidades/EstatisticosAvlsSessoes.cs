/*
 * Plain record of one session for a vehicle and empresa, holding driver fields and three nullable
 * timestamps.
 */
using System;

namespace Contexto.Comum.Entidades
{
    public class EstatisticosAvlsSessoes
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Motorista { get; set; }
        public string NomeMotorista { get; set; }
        public DateTime? DataHoraLogin { get; set; }
        /// <summary>
        /// Nullable, so a session can be stored with no DataHoraLogout value.
        /// </summary>
        public DateTime? DataHoraLogout { get; set; }
        public DateTime? DataHoraInsercao { get; set; }
    }
}
