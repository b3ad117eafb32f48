namespace Contexto.RD.Tipos
{ 
    /// <summary>
    /// Valores de versão de recuperação da RD. As demais versões são quantidade páginas de recuperação da RD.
    /// </summary>
    public enum VersaoRecuperacao
    {
        /// <summary>
        /// Versão original da RD.
        /// </summary>
        Inicial = 1
    }
}
