using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Comando de edição dos valores de alarme.
    /// </summary>
    public class TratarAlarmeComando : Comando
    {
        public List<int> Codigos { get; set; }

        public int? CodigoJustificativaTabVertical { get; set; }

        public string Observacao { get; set; }

        public string Status { get; set; }

        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Construtor do comando
        /// </summary>
        /// <param name="codigosAlarme">Códigos dos alarmes</param>
        /// <param name="status">Status</param>
        /// <param name="codigoJustificativa">Código da justificativa</param>
        /// <param name="observacao">Observação</param>
        /// <param name="codigoUsuario">Código do usuário</param>
        public TratarAlarmeComando(List<int> codigosAlarme, String status, int? codigoJustificativa, String observacao, int codigoUsuario)
        {
            Codigos = codigosAlarme;
            CodigoJustificativaTabVertical = codigoJustificativa;            
            Status = status;
            Observacao = observacao;
            CodigoUsuario = codigoUsuario;        
        }
    }
}
