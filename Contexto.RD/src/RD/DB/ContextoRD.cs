/*
 * Registers the RD domain's Entity Framework mapping classes on a DbModelBuilder, so the model
 * built from it knows how these entities map to tables and columns. The class holds no state.
 * Configurar is its only method and is required by the generic domain-map interface it implements.
 * It has to run while the model is being built, because configurations added after the model is
 * built have no effect.
 */
using Contexto.RD.Mapping;
using InfraEstrutura.Geral;
using System.Data.Entity;

using InfraEstrutura.Geral.Dominio.Contexto;

namespace Contexto.RD.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoRD : IContextoDominioMap<ContextoRD>
    {
        /// <summary>
        /// Adds one new configuration object per entity to modelBuilder.Configurations, 35 in all.
        /// A new map class in Contexto.RD.Mapping only reaches the model once a matching Add line
        /// is written here. Entity Framework composes the model from the whole set after this
        /// method returns, so these lines can be reordered without changing the result.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new FlagStatusMap());
            modelBuilder.Configurations.Add(new FlagTecnologiaMap());
            modelBuilder.Configurations.Add(new FlagTipoMap());
            modelBuilder.Configurations.Add(new MacroArvoreMap());
            modelBuilder.Configurations.Add(new MacroMap());
            modelBuilder.Configurations.Add(new MacroSetorMap());
            modelBuilder.Configurations.Add(new ModeloRDApontamentoMap());
            modelBuilder.Configurations.Add(new ModeloRDMap());
            modelBuilder.Configurations.Add(new OperacaoSetorMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            modelBuilder.Configurations.Add(new OperacoesStatusSetoresMap());
            modelBuilder.Configurations.Add(new PeriodosMap());
            modelBuilder.Configurations.Add(new PeriodoVisitaAgendaMap());
            modelBuilder.Configurations.Add(new PeriodoVisitaMap());
            modelBuilder.Configurations.Add(new ReferenciasMap());
            modelBuilder.Configurations.Add(new ReferenciasTipoMap());
            modelBuilder.Configurations.Add(new SetoresManuaisApontamentosMap());
            modelBuilder.Configurations.Add(new SetoresManuaisColetaMap());
            modelBuilder.Configurations.Add(new SetoresManuaisHistoricosMap());
            modelBuilder.Configurations.Add(new SetoresManuaisMap());
            modelBuilder.Configurations.Add(new SetoresMap());
            modelBuilder.Configurations.Add(new SetoresRealizadosMap());
            modelBuilder.Configurations.Add(new SetorCumprimentoMap());
            modelBuilder.Configurations.Add(new SetorCumprimentoPacmanMap());
            modelBuilder.Configurations.Add(new SetorInconformidadeMap());
            modelBuilder.Configurations.Add(new SetorInconformidadePacmanMap());
            modelBuilder.Configurations.Add(new SetoresRotaMap());
            modelBuilder.Configurations.Add(new SetorManualConfiguracaoMap());
            modelBuilder.Configurations.Add(new TabelaRepositorioCampoMap());
            modelBuilder.Configurations.Add(new TabelaRepositorioMap());
            modelBuilder.Configurations.Add(new UsuariosMap());
            modelBuilder.Configurations.Add(new VeiculoHodometroMap());
            modelBuilder.Configurations.Add(new VeiculosMap());
            modelBuilder.Configurations.Add(new RastreamentosHistoricosMap());
        }

    }
}
