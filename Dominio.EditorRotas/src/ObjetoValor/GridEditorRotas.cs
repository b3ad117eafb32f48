/*
 * Holds one row of the route-editor grid. Raw distances sit in the underscore-prefixed properties.
 * CalculoKm turns them into display strings, and the Value properties turn them into kilometre
 * doubles. Dates are converted to UTC when read, and the descriptive properties build on those
 * converted values.
 */
#region using directives

using Dominio.EditorRotas.Enumeradores;
using InfraEstrutura;
using System;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class GridEditorRotas
    {
        #region Members

        private DateTime? _DataAtivacao;

        #endregion

        #region Properties
        /// <summary>
        /// Concatenates the two codes with no separator, so sector 1 with route 23 and sector 12
        /// with route 3 both yield "123".
        /// </summary>
        public string chave
        {
            get { return this.CodigoSetor.ToString() + this.CodigoRota.ToString(); }
            
        }
        public int CodigoSetor { get; set; }
        public int CodigoRota { get; set; }
        public int? CodigoEmpresa { get; set; }
        public string MacroSetor { get; set; }
        public string Setor { get; set; }
        public string Descricao { get; set; }        
        public string Rota { get; set; }
        public DateTime? DataAtivacao
        {
            get
            {
                // The stored value is kept as set and converted on every read. A DateTime with
                // Unspecified kind is treated as local time by ToUniversalTime.
                return _DataAtivacao.HasValue ? _DataAtivacao.Value.ToUniversalTime() : _DataAtivacao;
            }
            set
            {
                _DataAtivacao = value;
            }
        }
        public StatusRota Status { get; set; }
        public string StatusDescricao { get { return Status.Descricao(); } }
        public int Etapa { get; set; }
        public string DescricaoEtapa { get { return "Etapa " + Etapa.ToString(); } }        
        public int QtdPacmans { get; set; }
        /// <summary>
        /// Raw values in the unit CalculoKm treats as metres; the string and double properties
        /// below are derived from these.
        /// </summary>
        public long? _KmTotal { get; set; }
        public long? _KmColeta { get; set; }
        public long? _KmDeslocamento { get; set; }
        public long? _KmManual { get; set; }
        public string KmTotal { get { return CalculoKm(_KmTotal); } }
        /// <summary>
        /// Divides by 1000 without the km/m switch, e.g. 2500 gives 2.5. A null value gives 0, not
        /// a marker.
        /// </summary>
        public double KmTotalValue { get { return _KmTotal.HasValue ? (_KmTotal.Value / 1000.0) : 0; } }
        public string KmColeta { get { return CalculoKm(_KmColeta); } }
        public double KmColetaValue { get { return _KmColeta.HasValue ? (_KmColeta.Value / 1000.0) : 0; } }
        public string KmDeslocamento { get { return CalculoKm(_KmDeslocamento); } }
        public double KmDeslocamentoValue { get { return _KmDeslocamento.HasValue ? (_KmDeslocamento.Value / 1000.0) : 0; } }
        public string KmManual { get { return CalculoKm(_KmManual); } }
        public double KmManualValue { get { return _KmManual.HasValue ? (_KmManual.Value / 1000.0) : 0; } }

        /// <summary>
        /// Divides by 1000 for the km suffix and keeps the raw value for the m suffix: 1500 gives
        /// "1.500 km", 800 gives "800.000 m". Exactly 1000 gives "1000.000 m" because the test is
        /// strictly greater than 1.
        /// </summary>
        private string CalculoKm(long? valor)
        {
            if (!valor.HasValue)
                return "---";
            double valConvertido = valor.Value / 1000.0;
            if (valConvertido > 1)
                return string.Format("{0:0.000} km", valConvertido);
            else
                return string.Format("{0:0.000} m", valor.Value);
        }

        public int EficienciaSetor { get; set; }
        public int EficienciaOperacao { get; set; }
        public DateTime? AgendamentoGeocode { get; set; }


        public string DataAtivacaoDescricao
        {
            get
            {
                // Formats the UTC-converted value, so near midnight the shown day can differ from
                // the stored local day.
                return DataAtivacao.HasValue ? DataAtivacao.Value.ToString("dd/MM/yyyy") : "---";
            }
        }

        public long DataAtivacaoTicks
        {
            get
            {
                // DataAtivacao ticks are taken after the UTC conversion. The AgendamentoGeocode
                // fallback is not converted, and 0 is returned when both dates are absent.
                if (DataAtivacao.HasValue)
                    return DataAtivacao.Value.Ticks;
                else if (AgendamentoGeocode.HasValue)
                    return AgendamentoGeocode.Value.Ticks;
                else
                    return 0; 
            }
        }
        
        public DateTime? DataAtivacaoDate
        {
            get 
            {
                // Date part of the UTC-converted activation date; null stays null.
                return DataAtivacao.HasValue ? DataAtivacao.Value.Date : DataAtivacao;
            }
        }
        
        public bool RotasTemp { get; set; }
        /// <summary>
        /// Sector-level raw distances; no formatted or kilometre counterparts are derived from them
        /// in this class.
        /// </summary>
        public long? _KmTotalSetor { get; set; }
        public long? _KmColetaSetor { get; set; }
        public long? _KmDeslocamentoSetor { get; set; }
        public long? _KmManualSetor { get; set; }
        public int totalNumGrid { get; set; }
        public bool  RotaMobile { get; set; }
        public int? CodigoUsuario { get; set; }
        public string Usuario { get; set; }
        #endregion
    }
}
