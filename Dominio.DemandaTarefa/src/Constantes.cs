namespace Dominio.DemandaTarefa
{
    /// <summary>
    /// Valores gravados nas colunas de texto do banco.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Coluna APAGADO: "F" marca o registro que não foi apagado.
        /// </summary>
        public static class Apagado
        {
            public const string Falso = "F";
        }
    }
}
