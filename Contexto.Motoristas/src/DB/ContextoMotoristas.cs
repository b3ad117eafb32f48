#region Referencias

using Contexto.Motoristas.Mapping;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

#endregion

namespace Contexto.Motoristas.DB
{
    /// <summary>
    /// Driver summons context: the summons with their alarm links, attachments, logs and
    /// settings, and the alarm and vehicle tables the summons process reads.
    /// </summary>
    [ActiveClassUnityContextoDB]
    public class ContextoMotoristas : IContextoDominioMap<ContextoMotoristas>
    {
        /// <summary>
        /// Adding a second configuration for the same entity type makes Add throw, so each map
        /// appears only once here.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            #region Mapeamento das tabelas do objeto
            modelBuilder.Configurations.Add(new AlarmesEventosMap());
            modelBuilder.Configurations.Add(new AnexoConvocacaoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoConvocacaoMap());
            modelBuilder.Configurations.Add(new ConvocacaoMotoristaMap());
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new LinhaTerminalMap());
            modelBuilder.Configurations.Add(new LogConvocacaoMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            modelBuilder.Configurations.Add(new ProcessoConvocacaoMap());
            modelBuilder.Configurations.Add(new TipoAlarmeMotoristaMap());
            // By EF convention, an entity not listed here but reachable through a mapped
            // navigation still joins the model, with default column names.
            modelBuilder.Configurations.Add(new VeiculoAlarmeInfDinMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeParametroMap());
            modelBuilder.Configurations.Add(new VeiculoATelemetriaMotoristaMap());
            modelBuilder.Configurations.Add(new VeiculoMap());
            modelBuilder.Configurations.Add(new VinculoConvocacaoAlarmeMap());
            #endregion
        }
    }
}
