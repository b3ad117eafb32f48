using System;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// File attached to a driver summons.
    /// </summary>
    [Serializable]
    public class AnexoConvocacao
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Summons this file belongs to.
        /// </summary>
        public int CodigoConvocacaoMotorista { get; set; }
        public string Comentario { get; set; }
        /// <summary>
        /// Deletion flag held as text, not as a bool.
        /// </summary>
        public string Apagado { get; set; }
        public DateTime DataHora { get; set; }
        public string NomeArquivo { get; set; }
        public string CaminhoArquivo { get; set; }
    }
}
