/*
 * Registers the Entity Framework 6 type configurations for the common domain's entities on a
 * DbModelBuilder, so that the tables, keys and relationships they describe become part of the
 * model that builder produces. Its one method, Configurar, makes one Configurations.Add call per
 * map class and keeps no state of its own. All of its effect lands on the builder passed in. It
 * therefore only matters if it is called on that builder before the builder builds its model.
 */
using System.Data.Entity;
using Contexto.Comum.Entidades;
using Contexto.Comum.Mapping;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Contexto.Comum.DB
{
    /// <summary>
    /// The class has no fields, so one instance can serve any number of Configurar calls, and each
    /// call adds a fresh set of map instances to the builder it receives.
    /// </summary>
    [ActiveClassUnityContextoDB]
    public class ContextoComum : IContextoDominioMap<ContextoComum>
    {
        /// <summary>
        /// Registra os Mapeamentos de Entidade do DominioComum
        /// </summary>
        /// <param name="modelBuilder">Adiciona as Configurações</param>
        public void Configurar(DbModelBuilder modelBuilder)
        {

            // EF6 keys these configurations by entity type and rejects a second configuration for
            // the same type on one builder. A new map must therefore not target an entity that
            // another map in this list already configures.
            modelBuilder.Configurations.Add(new OperacaoVeiculoAlarmeResumoMap());
            modelBuilder.Configurations.Add(new AlarmesEventosMap());
            modelBuilder.Configurations.Add(new DispositivosEventosMap());
            modelBuilder.Configurations.Add(new FiltrosUsuariosVeiculosMap());
            modelBuilder.Configurations.Add(new UsuariosMap());
            modelBuilder.Configurations.Add(new PerfilMap());
            modelBuilder.Configurations.Add(new PermissaoMap());
            modelBuilder.Configurations.Add(new LogotipoEmpresaMap());
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new EmpresasMapasMap());
            modelBuilder.Configurations.Add(new ReferenciasMap());
            modelBuilder.Configurations.Add(new OperacaoSetorMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            modelBuilder.Configurations.Add(new ReferenciasTipoMap());
            modelBuilder.Configurations.Add(new SetoresMap());
            modelBuilder.Configurations.Add(new VeiculosMap());
            modelBuilder.Configurations.Add(new OperacoesStatusSetoresMap());   
            modelBuilder.Configurations.Add(new FlagStatusMap());
            modelBuilder.Configurations.Add(new FlagTecnologiaMap());
            modelBuilder.Configurations.Add(new FlagTipoMap());
            modelBuilder.Configurations.Add(new PeriodosMap());
            modelBuilder.Configurations.Add(new PeriodoVisitaMap());
            modelBuilder.Configurations.Add(new PeriodoVisitaAgendaMap());
            modelBuilder.Configurations.Add(new EventoLoginMap());
            modelBuilder.Configurations.Add(new EventoLoginSumarizadoMap());
            modelBuilder.Configurations.Add(new UsuariosAcessoMap());
            modelBuilder.Configurations.Add(new UsuariosAutenticadorMap());
            modelBuilder.Configurations.Add(new UsuariosAutenticadorLogMap());
            modelBuilder.Configurations.Add(new UsuarioGrupoControleMap());
            modelBuilder.Configurations.Add(new VinculoUsuariosMap());
            modelBuilder.Configurations.Add(new UsuarioAplicativosMap());
            modelBuilder.Configurations.Add(new AplicativosDalnoliaMap());
            modelBuilder.Configurations.Add(new PastaAutenticadorMap());
            modelBuilder.Configurations.Add(new UsuariosUrlsMap());
            modelBuilder.Configurations.Add(new VinculoUsuarioAplicativoMap());
            modelBuilder.Configurations.Add(new FiltrosUsuariosMap());
            modelBuilder.Configurations.Add(new UsuarioLinhasMap());
            modelBuilder.Configurations.Add(new TiposUsuariosMap());
            modelBuilder.Configurations.Add(new VeiculosUsuarioMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisRepositoriosMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoCampoMap());
            // Removing a line here drops that entity's explicit configuration. If the entity is
            // still reached through another mapped entity's navigation properties, it falls back
            // to Code First conventions.
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());

        }
    }
}
