/*
 * Registers the Entity Framework 6 mapping configurations for the route editor's entities on a
 * model builder, so that the model built from it includes those entity types with their mapped
 * settings. The class holds no state of its own. It marks itself with an attribute and implements
 * a generic interface over its own type, and Configurar is its single entry point.
 */
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.EditorRotas.Entidades;
using Contexto.EditorRotas.Mapping;
using System.Data.Entity;
using InfraEstrutura.Geral;

namespace Contexto.EditorRotas.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoEditorRotas : IContextoDominioMap<ContextoEditorRotas>
    {
        /// <summary>
        /// Receives the builder before the model is built. Each Add hands one newly created
        /// configuration object to it, so running this twice on the same builder would register
        /// every entity type a second time, which EF6 rejects.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new OperacaoSetorMap());
            modelBuilder.Configurations.Add(new RastreamentoHistoricoMap());
            modelBuilder.Configurations.Add(new SetorAreaCoordenadaMap());
            modelBuilder.Configurations.Add(new SetorAreaMap());
            modelBuilder.Configurations.Add(new SetorGrupoSetorMap());
            modelBuilder.Configurations.Add(new SetorMap()); 
            modelBuilder.Configurations.Add(new SetorRotaHorarioMap());
            // Temp maps such as this one are separate entity types beside their permanent
            // counterparts, so each needs its own registration.
            modelBuilder.Configurations.Add(new SetorRotaHorarioTempMap());
            modelBuilder.Configurations.Add(new SetorRotaInstrucaoMap());
            modelBuilder.Configurations.Add(new SetorRotaMap());
            modelBuilder.Configurations.Add(new SetorRotaPacmanMap());
            modelBuilder.Configurations.Add(new SetorRotaTrechoMap());
            modelBuilder.Configurations.Add(new SetorRotaTrechoPontoMap());
            modelBuilder.Configurations.Add(new UsuarioGrupoSetorMap());
            modelBuilder.Configurations.Add(new UsuarioMap());
            modelBuilder.Configurations.Add(new VeiculoMap());
            modelBuilder.Configurations.Add(new SetorRotaTempMap());
            modelBuilder.Configurations.Add(new SetorRotaTrechoTempMap());
            modelBuilder.Configurations.Add(new SetorRotaTrechoPontoTempMap());
            modelBuilder.Configurations.Add(new MacroSetorMap());
            modelBuilder.Configurations.Add(new RotasConfigMap());
            modelBuilder.Configurations.Add(new SetorMotoristaMap());
            modelBuilder.Configurations.Add(new SetoreRealizadoMap());
            modelBuilder.Configurations.Add(new RotasTrechosInstrucoesMap());
            modelBuilder.Configurations.Add(new SetoresRotasUsuarioMap());
            modelBuilder.Configurations.Add(new PeriodosMap());
            modelBuilder.Configurations.Add(new PeriodoVisitaMap());
            modelBuilder.Configurations.Add(new PeriodoVisitaAgendaMap());
            modelBuilder.Configurations.Add(new SetorTempMap());
            modelBuilder.Configurations.Add(new SetorTempAreaMap());
            modelBuilder.Configurations.Add(new SetorTempAreaCoordenadaMap());
            // A new map class has no effect on the model until a line for it is added to this
            // list.
            modelBuilder.Configurations.Add(new SetorRotaAgendaMap());
        }
    }
}
