using System.Data.Entity;
using Contexto.SetoresShape.Mapping;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Contexto.SetoresShape.DB
{
    /// <summary>
    /// Model of the sector-shape map: the data server finds it by its attribute and builds the
    /// read and command contexts of this domain from these maps.
    /// </summary>
    [ActiveClassUnityContextoDB]
    public class ContextoSetoresShape : IContextoDominioMap<ContextoSetoresShape>
    {
        /// <summary>
        /// An entity reached by a navigation but not configured here is still added to the model by
        /// EF convention, with default table and column names.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new SetoresMap());
            modelBuilder.Configurations.Add(new SetoresTipoMap());
            modelBuilder.Configurations.Add(new SetoresAreasMap());
            modelBuilder.Configurations.Add(new SetoresAreasCoordenadasMap());
            modelBuilder.Configurations.Add(new TiposVeiculosMap());
            modelBuilder.Configurations.Add(new VeiculosMap());
            // VeiculoDispositivoMap and VeiculoDispositivoPeriodicoMap resolve to
            // Contexto.SetoresShape.Mapping, not to the same-named classes in Contexto.Setores.
            modelBuilder.Configurations.Add(new VeiculoDispositivoMap());
            modelBuilder.Configurations.Add(new VeiculoDispositivoPeriodicoMap());
            modelBuilder.Configurations.Add(new DispositivosMap());
            modelBuilder.Configurations.Add(new RastreamentoPeriodicoMap());
            modelBuilder.Configurations.Add(new RastreamentosHistoricosMap());
            modelBuilder.Configurations.Add(new UsuarioConfiguracaoMap());
            modelBuilder.Configurations.Add(new GruposControleMap());
            modelBuilder.Configurations.Add(new GruposControleVeiculosMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
        }
    }
}
