namespace InfraEstrutura.Dapper
{
    /// <summary>
    /// Consultas base da base do dashboard (IRepositoryDapperDashboard); quem usa completa com o
    /// WHERE. As colunas vêm com o nome das propriedades de UsuarioDashboard e
    /// VinculacaoUsuarioDashboardGis.
    /// </summary>
    public static class RepositoryDapperSQLUtils
    {
        public const string SELECT_USUARIOS_DASHBOARD = @"SELECT USUARIOID as UsuarioID,
                        NOME as Nome,
                        LOGIN as Login,
                        SENHA as Senha,
                        PERFILID as PerfilID,
                        CODIGO_GRUPO as CodigoGrupo,
                        CODIGO_AUTENTICADOR as CodigoAutenticador,
                        MASTER as Master,
                        ATIVO as Ativo
                    FROM users";

        public const string SELECT_VINCULACAO_USUARIOS_GIS = @"SELECT CODIGO as Codigo,
                        CODIGO_USUARIO_DASHBOARD as CodigoUsuarioDashboard,
                        CODIGO_USUARIO_GISEYES as CodigoUsuarioGiseyes,
                        ATIVO as Ativo
                    FROM vinculacao_usuarios_gis";
    }
}
