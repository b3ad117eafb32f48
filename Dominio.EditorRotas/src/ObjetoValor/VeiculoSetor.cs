/*
 * Describes a vehicle of a sector with its collection start and end. The nullable date getters
 * substitute the current local time when no value is set. The formatted string getters read the
 * backing fields and return null in that case, so the two views of an unset date differ.
 */
#region using directives

using System;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class VeiculoSetor
    {
        #region Members

        private DateTime? _fimColeta;
        private DateTime? _inicioColeta;

        #endregion

        #region Properties

        public string Identificador { get; set; }

        public string Descricao { get; set; }

        public int Codigo { get; set; }

        /// <summary>
        /// Despite the nullable type, this never returns null: an unset or null value yields
        /// DateTime.Now, which changes on every read.
        /// </summary>
        public DateTime? FimColeta
        {
            get
            {
                if (_fimColeta.HasValue)
                    return _fimColeta.Value;
                else
                    return DateTime.Now;
            }
            set
            {
                _fimColeta = value;
            }
        }

        /// <summary>
        /// Same substitution as FimColeta: an unset start yields the current local time.
        /// </summary>
        public DateTime? InicioColeta
        {
            get
            {
                if (_inicioColeta.HasValue)
                    return _inicioColeta.Value;
                else
                    return DateTime.Now;
            }
            set
            {
                _inicioColeta = value;
            }
        }

        public string DataInicioFormatado
        {
            get
            {
                // Reads the backing field, not InicioColeta, so an unset start gives null rather
                // than today's date.
                if (_inicioColeta.HasValue)
                    return _inicioColeta.Value.ToString("dd/MM/yyyy");
                else
                    return null;
            }
        }

        public string DataFimFormatado
        {
            get
            {
                if (_fimColeta.HasValue)
                    return _fimColeta.Value.ToString("dd/MM/yyyy");
                else
                    return null;
            }
        }

        /// <summary>
        /// HH is the 24-hour clock, e.g. 14:05.
        /// </summary>
        public string HoraInicioFormatada
        {
            get
            {
                if (_inicioColeta.HasValue)
                    return _inicioColeta.Value.ToString("HH:mm");
                else
                    return null;
            }
        }

        public string HoraFimFormatada
        {
            get
            {
                if (_fimColeta.HasValue)
                    return _fimColeta.Value.ToString("HH:mm");
                else
                    return null;
            }
        }

        public string Placa { get; set; }
        #endregion
    }
}
