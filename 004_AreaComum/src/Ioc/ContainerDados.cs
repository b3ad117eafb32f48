using System;
using System.Configuration;
using System.Web;
using Unity;
using Area.Comum.Models;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Tasks;
using Contexto.Comum.Mapeamentos;

namespace Area.Comum.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            var comumConsultaServicoDados = containerAtual.Resolve<IComumConsultaServicoDados>();
            TaskRecycleCacheComum.CreateInstance(comumConsultaServicoDados);

            ConfiguracoesAdmin.Configuracoes = new ConfiguracaoEstatica
            {
                QuantidadeMinima = Convert.ToInt32(ConfigurationManager.AppSettings["QuantidadeMinima"]),
                QuantidadeMaxima = Convert.ToInt32(ConfigurationManager.AppSettings["QuantidadeMaxima"]),
                IntevaloHorasPontosHistorico = Convert.ToInt32(ConfigurationManager.AppSettings["IntevaloHorasPontosHistorico"]),
                TentativasBuscaPontosHistorico = Convert.ToInt32(ConfigurationManager.AppSettings["TentativasBuscaPontosHistorico"])
            };

            return containerAtual;
        }
    }
}
