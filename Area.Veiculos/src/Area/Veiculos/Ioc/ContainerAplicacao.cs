/*
 * Resolves the vehicle query service from an already populated container and loads operations once
 * at startup. It then starts the grid cache recycle task when the TempoAtualizacaoCacheVeiculos
 * setting is positive, and returns the container unchanged.
 */
using Dominio.Veiculos;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor.Delegates;
using Dominio.Veiculos.ObjetoValor.Envelope.Response;
using Dominio.Veiculos.Tasks;
using Unity;
using System.Configuration;
using System.Web;

namespace Area.Veiculos.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            IVeiculosConsultaServico veiculosConsultaServico = containerAtual.Resolve<IVeiculosConsultaServico>();

            veiculosConsultaServico.CarregarOperacoes();

            int TempoAtualizacaoCacheVeiculos = 0;
            // A missing or non-numeric setting leaves 0, so the recycle task is not started.
            int.TryParse(ConfigurationManager.AppSettings["TempoAtualizacaoCacheVeiculos"], out TempoAtualizacaoCacheVeiculos);

            if (TempoAtualizacaoCacheVeiculos > 0)
                TaskRecycleCacheVeiculosGrid.CreateInstance(veiculosConsultaServico);

            return containerAtual;
        }
    }
}
