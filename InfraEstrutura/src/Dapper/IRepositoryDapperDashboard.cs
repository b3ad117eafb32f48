namespace InfraEstrutura.Dapper
{
    /// <summary>
    /// Repositório Dapper sobre a base do dashboard (tabelas users e vinculacao_usuarios_gis),
    /// separada da base Firebird do IRepositoryDapper.
    /// </summary>
    public interface IRepositoryDapperDashboard : IRepositoryDapper
    {
    }
}
