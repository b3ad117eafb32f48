using Dominio.Comum.Comandos;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.Comum.Contratos.Aplicacao
{
    /// <summary>
    /// Write side of the shared lookups for the areas; persists geocoding results.
    /// </summary>
    public interface IComumComandoServico
    {
        IRespostaComando SalvarGeoCode(RevGeoComando revgeo);
    }
}
