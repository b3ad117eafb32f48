/*
 * Serializable snapshot of a vehicle's current line and timetable. It holds the line and vehicle
 * codes, counts of pending, valid and invalid alarms, driver and conductor names with their
 * registration numbers, and the current operation. DescricaoOperacao is the only member with
 * logic.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class LinhaTabelaAtualInfo
    {
        public string IdentificadorVeiculo { set; get; }
        public int CodigoLinha { set; get; }
        public int CodigoLinhaTabela { set; get; }
        public int QtdAlarmesPendentes { get; set; }
        public int QtdAlarmesValidos { get; set; }
        public int QtdAlarmesInvalidos { get; set; }
        public bool? InconformidadeChegadaEnlaceVigente { get; set; }
        public string IdentificadorLinha { get; set; }
        public string DescricaoLinha { get; set; }
        public string MatriculaMotorista { get; set; }
        public string Motorista { get; set; }
        public string MatriculaCobrador { get; set; }
        public string Cobrador { get; set; }
        public int CodigoVeiculo { get; set; }
        public int? CodigoOperacao { get; set; }
        public bool EventoOperacao { get; set; }

        private string _DescricaoOperacao;
        public string DescricaoOperacao
        {
            get
            {
                // A null or empty stored description reads back as "DESLOCAMENTO", so this getter
                // never returns null or empty. The setter stores whatever it is given.
                if (String.IsNullOrEmpty(_DescricaoOperacao))
                {
                    return "DESLOCAMENTO";
                }
                else
                    return _DescricaoOperacao;
            }

            set { _DescricaoOperacao = value; }
        }


    }
}
