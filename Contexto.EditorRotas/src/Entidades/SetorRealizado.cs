/*
 * Entity for one execution of a sector by a vehicle on a given date, with optional start and end
 * times kept in private nullable backing fields.
 */
using System;

namespace Contexto.EditorRotas.Entidades
{
    public class SetorRealizado
    {
        /// <summary>
        /// Both backing fields stay null until their property is set.
        /// </summary>
        private DateTime? _dataInicio;
        private DateTime? _dataFim;
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public DateTime DataExecucao { get; set; }
        public int CodigoVeiculo { get; set; }
        /// <summary>
        /// Both getter branches return the stored value unchanged, so reading gives back exactly
        /// what was last set, null included.
        /// </summary>
        public DateTime? DataHoraInicio
        {
            get
            {
                if (_dataInicio.HasValue)
                    return _dataInicio;
                return null;
            }
            set
            {
                _dataInicio = value;
            }
        }
        public DateTime? DataHoraFim
        {
            get
            {
                if(_dataFim.HasValue)
                    return _dataFim;
                return null;
            }
            set
            {
                _dataFim = value;
            }
        }
        
    }
}
