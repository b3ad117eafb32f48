using System.Collections.Generic;
using System.Web.Mvc;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Form for handling one or several alarms with a justification, status and note.
    /// </summary>
    public class TratarAlarmesVeiculosViewModel
    {
        /// <summary>
        /// Coleção de Justificativas para o Alarme
        /// </summary>
        public IEnumerable<SelectListItem> Justificativas;

        /// <summary>
        /// Justificativa que será usada como Invalidação dos alarmes
        /// </summary>
        public IEnumerable<SelectListItem> JustificativasInvalidacao;

        private int? justificativaSelecionada;

        private int? justificativaInvalidacaoSelecionada;

        /// <summary>
        /// Códigos dos alarmes selecionados para tratar múltiplos alarmes
        /// </summary>
        public List<int> CodigosAlarmes { get; set; }

        /// <summary>
        /// Id de justificativa selecionada para o Alarme, -1 caso não tenha
        /// </summary>
        public int? JustificativaSelecionada
        {
            get { return justificativaSelecionada; }
            // -1 arrives from the select list as "no justification" and is stored as null, so the
            // getter never returns -1.
            set { justificativaSelecionada = value == -1 ? null : value; }
        }

        /// <summary>
        /// Id de justificativa Invalidada para o Alarme, -1 caso não tenha
        /// </summary>
        public int? JustificativaInvalidacaoSelecionada
        {
            get { return justificativaInvalidacaoSelecionada; }
            // Same -1 to null mapping as JustificativaSelecionada, for the invalidation
            // justification.
            set { justificativaInvalidacaoSelecionada = value == -1 ? null : value; }
        }

        /// <summary>
        /// Status do Alarme
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// status do alarme mudado pelo usuário   
        /// </summary>
        public string StatusSelecionado { get; set; }

        /// <summary>
        /// Observação passada pelo usuário para um alarme
        /// </summary>
        public string Observacao { get; set; }


        public bool Edicao { get; set; }

        /// <summary>
        /// Mensagem de trava da edição do Alarme
        /// </summary>
        public string MensagemTravaAlarme { get; set; }

        /// <summary>
        /// Guid da conexão com o SignalR
        /// </summary>
        public string ConnectionID { get; set; }

        public bool ExisteConvocacaoParaOAlarme { get; set; }

        /// <summary>
        /// Forms start read-only until Edicao is set to true.
        /// </summary>
        public TratarAlarmesVeiculosViewModel()
        {
            Edicao = false;
        }

    }
}
