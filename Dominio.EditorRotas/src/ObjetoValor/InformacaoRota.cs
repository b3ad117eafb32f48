/*
 * Summarises one route for display. Raw distances are held as nullable ints in the
 * underscore-prefixed properties. Formatted distance strings come from CalculoKm, and two
 * efficiency percentages compare manual plus collection distance against total distance, one for
 * the sector and one for the route. Dates are formatted to dd/MM/yyyy text or converted to UTC on
 * read.
 */
#region using directives

using Dominio.EditorRotas.Enumeradores;
using Dominio.Geral.Utilitarios;
using InfraEstrutura;
using System;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class InformacaoRota
    {
        #region Members

        private DateTime? _DataAgendamento;

        #endregion

        #region Properties

        public int CodigoRota { get; set; }

        public string DescricaoRota { get; set; }

        public string Status { get; set; }

        public string Geocode { get; set; }

        public string DataAtivacao
        {
            get
            {
                // Formats the stored activation date without any UTC conversion, unlike
                // DataAgendamento below.
                return FormataData(_DataAtivacao);
            }
        }

        public string KmTotal
        {
            get
            {
                return CalculoKm(_KmTotal);
            }
        }

        public string KmColeta
        {
            get
            {
                return CalculoKm(_KmColeta);
            }
        }

        public string KmDeslocamento
        {
            get
            {
                return CalculoKm(_KmDeslocamento);
            }
        }

        public string KmManual
        {
            get 
            {
                return CalculoKm(_KmManual);
            }
        }

        public string KmTotalSetor
        {
            get
            {
                return CalculoKm(_KmTotalSetor);
            }
        }

        public string KmManualSetor
        {
            get
            {
                return CalculoKm(_KmManualSetor);
            }
        }

        public string KmColetaSetor
        {
            get
            {
                return CalculoKm(_KmColetaSetor);
            }
        }

        public DateTime? _DataAtivacao { get; set; }

        public int? _KmTotal { get; set; }

        public int? _KmColeta { get; set; }

        public int? _KmDeslocamento { get; set; }

        public int? _KmManual { get; set; }

        public int? _KmTotalSetor { get; set; }

        public int? _KmManualSetor { get; set; }

        public int? _KmColetaSetor { get; set; }

        public int EficienciaSetor
        {
            get
            {
                // Missing sector distances count as 0.
                double TotalSetor = _KmTotalSetor.HasValue ? _KmTotalSetor.Value : 0;
                double ManualSetor = _KmManualSetor.HasValue ? _KmManualSetor.Value : 0;
                double ColetaSetor = _KmColetaSetor.HasValue ? _KmColetaSetor.Value : 0;

                // Guards the division; a sector with no total distance reports 0 efficiency.
                if (TotalSetor == 0)
                    return 0;

                // Deslocamento is not part of the numerator. Total 9000, manual 2000 and coleta
                // 4000 give 66: the cast truncates 66.67. The result exceeds 100 whenever manual
                // plus coleta is larger than the total.
                return (int)(((ManualSetor + ColetaSetor) / TotalSetor) * 100);
            }
        }
        
        public int EficienciaOperacao
        {
            get
            {
                double Total = _KmTotal.HasValue ? _KmTotal.Value : 0;
                double Manual = _KmManual.HasValue ? _KmManual.Value : 0;
                double Coleta = _KmColeta.HasValue ? _KmColeta.Value : 0;

                if (Total == 0)
                    return 0;

                // Same rule at route level, e.g. total 10000, manual 1000 and coleta 7000 give 80.
                return (int)(((Manual + Coleta) / Total) * 100);
            }
        }

        /// <summary>
        /// Value divided by 1000 and labelled "km" only above 1, otherwise the raw value labelled
        /// "m".
        /// </summary>
        private string CalculoKm(int? valor)
        {
            if (!valor.HasValue)
                return "---";
            double valConvertido = valor.Value / 1000.0;
            // 1500 gives "1.500 km", 800 gives "800 m". Unlike GridEditorRotas, the metre form has
            // no decimals.
            if (valConvertido > 1)
                return string.Format("{0:0.000} km", valConvertido);
            else
                return string.Format("{0} m", valor.Value);
        }

        private string FormataData(DateTime? data)
        {
            if (!data.HasValue)
                return "Sem ativação";

            // The "/" in the custom format is the culture's date separator, so the output follows
            // the current culture.
            return string.Format("{0:dd/MM/yyyy}", data);
        }

        public string DescricaoSetor { get; set; }

        public string Etapa
        {
            get
            {
                return EtapaEnum.Descricao();
            }
        }

        public EstadoRota EtapaEnum { get; set; }

        public string Ativo { get; set; }

        public DateTime? DataAgendamento
        {
            get
            {
                // Converted to UTC on every read; the value passed to the setter is stored
                // unchanged.
                return _DataAgendamento.HasValue ? _DataAgendamento.Value.ToUniversalTime() : _DataAgendamento;
            }
            set
            {
                _DataAgendamento = value;
            }
        }

        public string AguardandoProcessamento { get; set; }

        public int? CodigoRotaAtiva { get; set; }

        public bool RotaTemp { get; set; }

        public string Agenda { get; set; }

    #endregion
    }
}
