using Contexto.Operacao.Entidades;
using Contexto.Operacao.Mapping;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

namespace Contexto.Operacao.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoOperacao : IContextoDominioMap<ContextoOperacao>
    {
        public void Configurar(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new AlarmesEventosBusMap());
            modelBuilder.Configurations.Add(new AlarmesEventosMap());
            modelBuilder.Configurations.Add(new AlarmesMap());
            modelBuilder.Configurations.Add(new AlarmesMotoristaMap());
            modelBuilder.Configurations.Add(new ContadorAlarmesMap());
            modelBuilder.Configurations.Add(new CorrecoesLinhasTerminaisMap());
            modelBuilder.Configurations.Add(new DispositivosEventosMap());
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new FiltrosUsuariosMap());
            modelBuilder.Configurations.Add(new FiltroTabelasLinhasMap());
            modelBuilder.Configurations.Add(new FinalizadosDiaMap());
            modelBuilder.Configurations.Add(new FormasCoordenadasMap());
            modelBuilder.Configurations.Add(new FormasMap());
            modelBuilder.Configurations.Add(new JustificativasMap());
            modelBuilder.Configurations.Add(new LinhasCobradoresMap());
            modelBuilder.Configurations.Add(new LinhasEnlacesItinerariosMap());
            modelBuilder.Configurations.Add(new LinhasEnlacesMap());
            modelBuilder.Configurations.Add(new LinhasEnlacesPontosOnibusMap());
            modelBuilder.Configurations.Add(new LinhasMap());
            modelBuilder.Configurations.Add(new LinhasMotoristasMap());
            modelBuilder.Configurations.Add(new LinhasTabelasFinalizadasMap());
            modelBuilder.Configurations.Add(new LinhasTabelasMap());
            modelBuilder.Configurations.Add(new LinhasTabelasVeiculosMap());
            modelBuilder.Configurations.Add(new LinhasTerminaisMap());
            modelBuilder.Configurations.Add(new LinhasTerminaisPontosOnibusMap());
            modelBuilder.Configurations.Add(new LinhaTerminalPontoOnibusRFIDMap());
            modelBuilder.Configurations.Add(new MotoristasDisponiveisOperacaoMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            modelBuilder.Configurations.Add(new OperacoesTecnologiasMap());
            modelBuilder.Configurations.Add(new PerfilMap());
            modelBuilder.Configurations.Add(new PeriodoMap());
            modelBuilder.Configurations.Add(new RastreamentosHistoricosMap());
            modelBuilder.Configurations.Add(new RotogramasMap());
            modelBuilder.Configurations.Add(new ServicoEventosMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisRepositoriosFormasMap());
            modelBuilder.Configurations.Add(new TiposUsuariosMap());
            modelBuilder.Configurations.Add(new TiposVeiculosMap());
            modelBuilder.Configurations.Add(new UsuarioLinhasMap());
            modelBuilder.Configurations.Add(new UsuariosMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesInfDinMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesParametrosMap());
            modelBuilder.Configurations.Add(new VeiculosATelemetriaMotoristasMap());
            modelBuilder.Configurations.Add(new VeiculosMap());
            modelBuilder.Configurations.Add(new VeiculosUsuarioMap());
            modelBuilder.Configurations.Add(new VeiculoUltimaPosicaoMap());
            modelBuilder.Configurations.Add(new LinhasEntidadesMap());
            modelBuilder.Configurations.Add(new LinhasTerminaisFormasMap());
            modelBuilder.Configurations.Add(new EnlacesDesviosMap());
            modelBuilder.Configurations.Add(new VinculoConvocacaoAlarmeMap());
            modelBuilder.Configurations.Add(new ConvocacaoMotoristaMap());
            modelBuilder.Configurations.Add(new LinhasJornadasTrocasVeiculosMap());
            modelBuilder.Configurations.Add(new ProjetosMap());
            modelBuilder.Configurations.Add(new ProjetosLinhasMap());
            modelBuilder.Configurations.Add(new ProjetosTerminaisMap());
            modelBuilder.Configurations.Add(new TerminalCoordenadasMap());
            modelBuilder.Configurations.Add(new ProjetosEnlacesExclusoesMap());
            modelBuilder.Configurations.Add(new ProjetosEnlacesMap());
            modelBuilder.Configurations.Add(new MenuMap());
            modelBuilder.Configurations.Add(new LinhasFormasMap());
            modelBuilder.Configurations.Add(new LinhasTabelasJornadasTrocaVeiculoMap());
            modelBuilder.Configurations.Add(new EnlacesDesviosPontosMap());
            modelBuilder.Configurations.Add(new TipoAlarmeMotoristaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new LinhasTabelasMinMotoristaMap());
        }
    }
}
