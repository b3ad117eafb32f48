namespace InfraEstrutura.Dapper
{
    /// <summary>
    /// Consultas da base do dashboard, pela string de conexão DashboardContexto.
    /// </summary>
    public class RepositoryDapperDashboard : RepositoryDapper, IRepositoryDapperDashboard
    {
        public RepositoryDapperDashboard() : base("DashboardContexto")
        {
        }
    }
}
