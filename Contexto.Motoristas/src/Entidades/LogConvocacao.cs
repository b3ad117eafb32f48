using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Operator activity on summons; an entry may have no summons (alarm type changes).
    /// </summary>
    [Serializable]
    public class LogConvocacao
    {
        public int Codigo { get; set; }
        public int? CodigoConvocacao { get; set; }
        public int? CodigoUsuario { get; set; }
        public DateTime Data { get; set; }
        public int TipoAtividadeOperador { get; set; }
        public string Log { get; set; }

        /// <summary>
        /// User name, filled by the queries that join USUARIOS.
        /// </summary>
        [NotMapped]
        public string Nome { get; set; }

        public virtual ConvocacaoMotorista Convocacao { get; set; }
    }
}
