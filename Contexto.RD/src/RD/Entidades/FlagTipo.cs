namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Flag type keyed by Identificador.
    /// </summary>
    public class FlagTipo
    {
        public int Codigo { get; set; }

        public string Identificador { get; set; }
        
        /// <summary>
        /// Deletion flag held as a string.
        /// </summary>
        public string Apagado { get; set; }
    }
}
