/*
 * Extends the treat-alarm command with the fixed flag values used by the edit handler. The
 * existing alarm row is marked reversed ("T") and unprocessed ("F"). The new cloned row is left
 * unprocessed ("F").
 */
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos
{
    public class EditarAlarmeComando : TratarAlarmeComando
    {
        public string AlarmeHistoricoProcessado
        {
            get { return "F"; }
        }

        public string AlarmeNovoProcessado
        {
            get { return "F"; }
        }

        public string AlarmeHistoricoEstornado
        {
            get { return "T"; }
        }

        public EditarAlarmeComando(List<int> codigosAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
            : base(codigosAlarme, status, codigoJustificativa, observacao, codigoUsuario)
        {          
            CodigoUsuario = codigoUsuario;
        }
    }
}
