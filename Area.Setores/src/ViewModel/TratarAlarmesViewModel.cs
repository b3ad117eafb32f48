/*
 * Holds the state for handling alarms: the chosen alarm codes, status, note, lock message, sector
 * data and trechos. It also carries select lists of justifications with the chosen entry for each.
 * The chosen justification ids are stored as nullable ints but exposed as strings.
 */
using System.Collections.Generic;

using System.Web.Mvc;

using Contexto.Setores.Entidades;
using Dominio.Setores.ObjetoValor;

namespace Area.Setores.ViewModel
{
    public class TratarAlarmesViewModel
    {
        public List<int> CodigosAlarmes { get; set; }
        public string Status { get; set; }
        public string StatusSelecionado { get; set; }
        public string Observacao { get; set; }
        public bool Edicao { get; set; }

        public string MensagemTravaAlarme { get; set; }

        public string ConnectionID { get; set; }


        public int? CodigoSetorCumprimento { get; set; }

        public int CodigoSetor { get; set; }

        public IEnumerable<Pacman> ListaTrechos { get; set; }

        public System.DateTime DataCumprimento { get; set; }

        //Justificativas
        private int? justificativaSelecionada;
        /// <summary>
        /// These select lists are public fields rather than properties, so MVC's default model
        /// binder does not fill them.
        /// </summary>
        public IEnumerable<SelectListItem> Justificativas;       

        /// <summary>
        /// Setting "12" stores 12. A null or non-numeric value stores null, which reads back as an
        /// empty string.
        /// </summary>
        public string JustificativaSelecionada
        {
            get
            {
                return this.justificativaSelecionada.ToString();
            }
            set
            {
                int id;
                this.justificativaSelecionada = int.TryParse(value, out id) ? id : (int?)null;
            }
        }

        public IEnumerable<SelectListItem> JustificativasInvalidacao;
        
        private int? justificativaInvalidacaoSelecionada;

        /// <summary>
        /// Uses the same string-to-nullable-int conversion as JustificativaSelecionada.
        /// </summary>
        public string JustificativaInvalidacaoSelecionada
        {
            get
            {
                return this.justificativaInvalidacaoSelecionada.ToString();
            }
            set
            {
                int id;
                this.justificativaInvalidacaoSelecionada = int.TryParse(value, out id) ? id : (int?)null;
            }
        }

        public IEnumerable<OcorrenciaNavegador> OcorrenciasNavegador { get; set; }


        public IEnumerable<SelectListItem> JustificativasTrechos;

        public TratarAlarmesViewModel()
        {
            this.Edicao = false;
        }
    }
}
