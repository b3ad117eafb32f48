using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class LogConvocacao
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so an entry may log activity with no convocation attached. CodigoUsuario
        /// cannot be null.
        /// </summary>
        public Nullable<int> CodigoConvocacao { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime Data { get; set; }
        public int TipoAtividadeOperador { get; set; }
        public string Log { get; set; }
        public ConvocacaoMotorista Convocacao { get; set; }
        public Usuario Usuario { get; set; }
    }
}
