namespace Dominio.Comum.Enumeradores
{
    /// <summary>
    /// Valores das flags lógicas gravadas como texto ("T"/"F"), como Apagado, Bloqueado e Autenticador.
    /// </summary>
    public static class GeralEnum
    {
        public const string Sim = "T";
        public const string Nao = "F";
    }
}
