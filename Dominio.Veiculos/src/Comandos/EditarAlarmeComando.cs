/*
 * Alarm-edit command that takes the same five inputs as the base treatment command and adds three
 * read-only flag strings.
 */
using Dominio.Veiculos.Enumeradores;
using System.Collections.Generic;

namespace Dominio.Veiculos.Comandos
{
    public class EditarAlarmeComando : TratarAlarmeComando
    {
        /// <summary>
        /// Each of the three getters returns a fixed literal, so these values are the same for
        /// every instance.
        /// </summary>
        public string AlarmeHistoricoProcessado { get { return "F"; } }

        public string AlarmeNovoProcessado { get { return "F"; } }

        public string AlarmeHistoricoEstornado { get { return "T"; } }

        public EditarAlarmeComando(List<int> codigosAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
            : base(codigosAlarme, status, codigoJustificativa, observacao, codigoUsuario)
        {
            CodigoUsuario = codigoUsuario;
        }
    }
}
