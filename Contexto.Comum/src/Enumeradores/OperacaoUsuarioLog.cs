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
        Adicao = Cadastro,
        Edicao = 2,
        Alteracao = Edicao,
        Exclusao = 3,
        Remocao = Exclusao,
        ResetSenha = 4,
        ResetarSenha = ResetSenha,
        Bloqueio = 5,
        Desbloqueio = 6
    }
}
