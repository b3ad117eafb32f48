namespace Contexto.Comum.Enumeradores
{
    /// <summary>
    /// Enumerador de operações de usuarios log.
    /// </summary>
    public enum OperacaoUsuarioLog
    {
        /// <summary>
        /// These numbers are likely saved in the user audit log, so changing an existing value
        /// would misread old records.
        /// </summary>
        Cadastro = 1,
        Edicao = 2,
        Exclusao = 3,
        ResetSenha = 4,
        Bloqueio = 5,
        Desbloqueio = 6
    }
}
