namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Only one member exists, so every recovery is tagged with the value 1.
    /// </summary>
    public enum VersaoRecuperacao
    {
        Inicial = 1,

        /// <summary>
        /// Passo de versão somado a cada atualização manual.
        /// </summary>
        Atualizado_Manual = Inicial
    }
}
