using Dominio.Veiculos.Enumeradores;
using System.Collections.Generic;

namespace Dominio.Veiculos.Comandos
{
    /// <summary>
    /// Handles one or more alarms at once with a single status, justification and note, all applied
    /// to every code in Codigos.
    /// </summary>
    public class TratarAlarmeComando
    {
        /// <summary>
        /// Código dos alarmes.
        /// </summary>
        public List<int> Codigos { get; set; }

        /// <summary>
        /// Código da justificativa que o tratamento foi realizado.
        /// </summary>
        public int? CodigoJustificativaTabVertical { get; set; }

        /// <summary>
        /// Observação do tratamento do alarme.
        /// </summary>
        public string Observacao { get; set; }

        /// <summary>
        /// Estatus do alarme.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Qual usuário realiza a ação.
        /// </summary>
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// The list is kept by reference, so changes the caller makes to it later show up in the
        /// command.
        /// </summary>
        public TratarAlarmeComando(List<int> codigosAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            this.Codigos = codigosAlarme;
            this.CodigoJustificativaTabVertical = codigoJustificativa;
            this.Status = status;
            this.Observacao = observacao;
            this.CodigoUsuario = codigoUsuario;
        }
    }
}
