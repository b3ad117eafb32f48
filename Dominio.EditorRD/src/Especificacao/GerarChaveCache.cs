namespace Dominio.EditorRD.Especificacao
{
    /// <summary>
    /// Chaves de cache do editor de RDs; o prefixo próprio evita colidir com os filtros dos
    /// outros módulos guardados no mesmo cache.
    /// </summary>
    public static class GerarChaveCache
    {
        private static readonly string KEY_FILTRO_USUARIO = "KEY_FILTRO_USUARIO_EDITOR_RD_COD_{0}";

        /// <summary>
        /// Um filtro por usuário, por exemplo 55 dá "KEY_FILTRO_USUARIO_EDITOR_RD_COD_55".
        /// </summary>
        public static string ChaveFiltroUsuarioCodigo(int codigoUsuario) => string.Format(KEY_FILTRO_USUARIO, codigoUsuario);
    }
}
