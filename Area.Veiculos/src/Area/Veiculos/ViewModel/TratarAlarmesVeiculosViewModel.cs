/*
 * Carries the state of the alarm handling form: the alarm codes being handled, the justification
 * option lists and selections, status, observation, edit mode, lock message, connection id, and
 * whether a convocation exists for the alarm.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Area.Veiculos.ViewModel
{
    public class TratarAlarmesVeiculosViewModel
    {
        public IEnumerable<SelectListItem> Justificativas;
        public IEnumerable<SelectListItem> JustificativasInvalidacao;

        private int? justificativaSelecionada;

        private int? justificativaInvalidacaoSelecionada;

        public TratarAlarmesVeiculosViewModel()
        {
            Edicao = false;
        }

        public List<int> CodigosAlarmes { get; set; }

        public int? JustificativaSelecionada
        {
            get { return justificativaSelecionada; }
            // A value of -1 is stored as null, so it reads back as no justification. Any other
            // value, including 0, is kept as is.
            set { justificativaSelecionada = value == -1 ? null : value; }
        }

        public int? JustificativaInvalidacaoSelecionada
        {
            get { return justificativaInvalidacaoSelecionada; }
            set { justificativaInvalidacaoSelecionada = value == -1 ? null : value; }
        }

        public string Status { get; set; }
        public string StatusSelecionado { get; set; }
        public string Observacao { get; set; }
        public bool Edicao { get; set; }
        public string MensagemTravaAlarme { get; set; }
        public string ConnectionID { get; set; }

        public bool ExisteConvocacaoParaOAlarme { get; set; }

    }
}
